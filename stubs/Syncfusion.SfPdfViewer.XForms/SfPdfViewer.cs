// Stand-in for the Syncfusion PDF viewer (assembly Syncfusion.SfPdfViewer.XForms) of PromoHelperPdfPage: it keeps
// the bytes of the document it was given until Unload. Drawing the pages is left to the host.
using System.IO;
using Xamarin.Forms;

namespace Syncfusion.SfPdfViewer.XForms
{
    public class SfPdfViewer : View
    {
        // The loaded document, or null when none is loaded.
        public byte[] Document { get; private set; }

        public void LoadDocument(Stream stream)
        {
            var copy = new MemoryStream();
            stream.CopyTo(copy);
            Document = copy.ToArray();
        }

        public void Unload()
        {
            Document = null;
        }
    }
}
