// Stand-in for the rest of the platform surface the app names: providers, locations, permissions helpers,
// card views, ads (a plain stand-in: no ad service), web view and animation.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Android.Widget;

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";
        public const string ActionSettings = "android.settings.SETTINGS";
    }
    public class MediaStore : Java.Lang.Object
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";
    }
    public class ContactsContract : Java.Lang.Object { }
}

namespace Android.Locations
{
    public class Location : Java.Lang.Object
    {
        public Location(string provider) { Provider = provider; }
        public string Provider { get; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public float Accuracy { get; set; } = 5;
    }

    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        public const string NetworkProvider = "network";
        /// <summary>
        /// Every provider name gets the same answer here, the phone's single GPS switch, so asking
        /// about "network" says nothing different. Real Android reports each provider on its own.
        /// </summary>
        public bool IsProviderEnabled(string provider) => Phone.GpsOn;
        public Location GetLastKnownLocation(string provider) =>
            Phone.GpsOn && Phone.GpsPosition.HasValue ? new Location(provider) { Latitude = Phone.GpsPosition.Value.lat, Longitude = Phone.GpsPosition.Value.lng } : null;
    }

    public class Address : Java.Lang.Object
    {
        /// <summary>
        /// This address is always empty: no line text, and a maximum line index of -1. A real
        /// Address returns the lines a geocoder filled in.
        /// </summary>
        public string GetAddressLine(int index) => "";
        public int MaxAddressLineIndex => -1;
    }

    /// <summary>No geocoding service is reachable here, so no address is ever found.</summary>
    public class Geocoder : Java.Lang.Object
    {
        public Geocoder(Context context) { }
        public static bool IsPresent => false;
        public IList<Address> GetFromLocation(double latitude, double longitude, int maxResults) => new List<Address>();
        public Task<IList<Address>> GetFromLocationAsync(double latitude, double longitude, int maxResults) => Task.FromResult(GetFromLocation(latitude, longitude, maxResults));
    }
}

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        public static Android.Content.PM.Permission CheckSelfPermission(Context context, string permission) =>
            Android.Phone.HasPermission(permission) ? Android.Content.PM.Permission.Granted : Android.Content.PM.Permission.Denied;
    }
    public static class FileProvider
    {
        /// <summary>
        /// The authority is ignored and a plain file URI comes back. The real FileProvider returns
        /// a content URI served by the provider registered under that authority, and it throws for
        /// files outside that provider's configured paths.
        /// </summary>
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) => Android.Net.Uri.FromFile(file);
    }
}

namespace AndroidX.Core.App
{
    public static class ActivityCompat
    {
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode) => activity.RequestPermissions(permissions, requestCode);
    }
}

namespace AndroidX.CardView.Widget
{
    public class CardView : FrameLayout { public CardView(Context context) : base(context) { } }
}

namespace Android.Support.V7.Widget
{
    public class CardView : FrameLayout { public CardView(Context context) : base(context) { } }
}

namespace Android.Gms.Ads
{
    /// <summary>Ad banner stand-in: no ad service is reached and nothing is shown.</summary>
    public class AdView : Android.Views.View
    {
        public AdView(Context context) : base(context) { }
        public void LoadAd(AdRequest request) { }
    }
    public class AdRequest : Java.Lang.Object
    {
        public class Builder : Java.Lang.Object { public AdRequest Build() => new AdRequest(); }
    }
    public static class MobileAds { public static void Initialize(Context context) { } }
}

namespace Android.Gms.Common { public class ConnectionResult : Java.Lang.Object { } }
namespace Android.Gms.Location { public class LocationServices : Java.Lang.Object { } }
namespace Android.Webkit { public class WebView : Android.Views.View { public WebView(Context context) : base(context) { } } }
namespace Android.Animation { public class ObjectAnimator : Java.Lang.Object { } }
