// Stand-in for Xamarin.Essentials.MediaPicker, the phone's camera: a photo "taken" is the image file the host
// names in DevicePhotoPath (null or a missing file means the user cancelled the camera).
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class MediaPicker
    {
        // The image file the camera returns, set by the host.
        public static string DevicePhotoPath { get; set; }

        public static Task<FileResult> CapturePhotoAsync()
        {
            var path = DevicePhotoPath;
            return Task.FromResult(string.IsNullOrEmpty(path) || !File.Exists(path) ? null : new FileResult(path));
        }
    }

    public class FileResult
    {
        public FileResult(string fullPath)
        {
            FullPath = fullPath;
            FileName = Path.GetFileName(fullPath);
        }

        public string FullPath { get; }

        public string FileName { get; }

        public Task<Stream> OpenReadAsync()
        {
            return Task.FromResult<Stream>(File.OpenRead(FullPath));
        }
    }
}
