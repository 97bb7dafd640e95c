// Stand-in for the NuGet plug-ins that only run on a phone: Xam.Plugin.Media (the camera: the next photo is the
// file the user names with the phone's `camera FILE`), FFImageLoading (loads a URL with HttpClient) and
// Plugin.CurrentActivity.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace Plugin.Media.Abstractions
{
    public enum PhotoSize { Small, Medium, Large, Full, Custom, MaxWidthHeight }
    public class StoreMediaOptions
    {
        public string Directory { get; set; }
        public string Name { get; set; }
    }
    public class StoreCameraMediaOptions : StoreMediaOptions
    {
        public PhotoSize PhotoSize { get; set; }
        public int CompressionQuality { get; set; } = 100;
        public int CustomPhotoSize { get; set; } = 100;
        public int MaxWidthHeight { get; set; }
        public bool SaveToAlbum { get; set; }
        public bool AllowCropping { get; set; }
    }
    public class PickMediaOptions { public PhotoSize PhotoSize { get; set; } public int CompressionQuality { get; set; } = 100; }

    public class MediaFile : IDisposable
    {
        public MediaFile(string path) { Path = path; }
        public string Path { get; }
        public string AlbumPath => Path;
        public Stream GetStream() => File.OpenRead(Path);
        public void Dispose() { }
    }

    public interface IMedia
    {
        Task<bool> Initialize();
        bool IsCameraAvailable { get; }
        bool IsTakePhotoSupported { get; }
        bool IsPickPhotoSupported { get; }
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);
        Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null);
    }
}

namespace Plugin.Media
{
    using Plugin.Media.Abstractions;

    public static class CrossMedia
    {
        public static IMedia Current { get; } = new PhoneCamera();

        class PhoneCamera : IMedia
        {
            public Task<bool> Initialize() => Task.FromResult(true);
            public bool IsCameraAvailable => true;
            public bool IsTakePhotoSupported => true;
            public bool IsPickPhotoSupported => true;
            /// <summary>
            /// The options are ignored, so no resizing, compression, cropping or saving to the
            /// album happens. The returned file is the one queued with the phone's camera command,
            /// or null when none is queued.
            /// </summary>
            public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options) => Task.FromResult(Take());
            /// <summary>
            /// Picking reads the same camera queue as taking a photo, not a gallery. Options are
            /// ignored here as well.
            /// </summary>
            public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null) => Task.FromResult(Take());
            static MediaFile Take()
            {
                var path = Android.Phone.TakeNextPhoto();
                return path == null ? null : new MediaFile(path);
            }
        }
    }
}

namespace FFImageLoading.Views
{
    public class ImageViewAsync : Android.Widget.ImageView
    {
        public ImageViewAsync(Android.Content.Context context) : base(context) { }
    }
}

namespace FFImageLoading
{
    using FFImageLoading.Views;

    public class TaskParameter
    {
        readonly string _url;
        internal TaskParameter(string url) { _url = url; }
        static readonly HttpClient _http = new HttpClient();

        /// <summary>Downloads the image and sets it on the view on the UI thread; a failed load leaves the view as it is.</summary>
        public async Task IntoAsync(ImageViewAsync view)
        {
            byte[] data;
            try { data = await _http.GetByteArrayAsync(_url).ConfigureAwait(false); }
            catch (Exception) { return; }
            var bitmap = Android.Graphics.BitmapFactory.DecodeByteArray(data, 0, data.Length);
            if (bitmap != null) Android.Phone.RunOnUiThread(() => view.SetImageBitmap(bitmap));
        }
        public void Into(ImageViewAsync view) => Android.Phone.Track(IntoAsync(view));
    }

    public class ImageService
    {
        public static ImageService Instance { get; } = new ImageService();
        public TaskParameter LoadUrl(string url) => new TaskParameter(url);
    }
}

namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity { Android.App.Activity Activity { get; } void Init(Android.App.Activity activity, Android.OS.Bundle bundle); }
    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new Current_();
        class Current_ : ICurrentActivity
        {
            public Android.App.Activity Activity => Android.Phone.Top;
            /// <summary>
            /// Init ignores its arguments. Activity always reads Phone.Top, not an activity tracked
            /// from the one passed in.
            /// </summary>
            public void Init(Android.App.Activity activity, Android.OS.Bundle bundle) { }
        }
    }
}
