using FFImageLoading;
using FFImageLoading.Views;

namespace ERP
{
    public class ImageHelper
    {
        /// <summary>
        /// Loads the image at the URL into the view; the view keeps its picture if loading fails.
        /// </summary>
        public async void Set_Image_FromUrl_Async(string url, ImageViewAsync view)
        {
            await ImageService.Instance.LoadUrl(url).IntoAsync(view);
        }
    }
}
