/*
 * Page that only loads its compiled XAML content and has no code of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    /// <summary>
    /// One message (MessageDetailViewModel).
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MessageDetailPage : ContentPage
    {
        public MessageDetailPage()
        {
            InitializeComponent();
        }
    }
}
