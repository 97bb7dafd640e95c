/*
 * Shows the app's label and its version name, both read at run time from the installed package
 * through the package manager.
 */
using Android.App;
using Android.OS;
using Android.Widget;

namespace ERP
{
    /// <summary>
    /// About screen: the app's label and version from the manifest.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_Software_Company_Info_Activity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ActionBar.Hide();
            SetContentView(Resource.Layout.LT_Software_Company_Info_Layout);
            FindViewById<TextView>(Resource.Id.tv_app_name).Text = ApplicationInfo.LoadLabel(PackageManager);
            // Flags 0 asks for no extra package details; only VersionName is used.
            FindViewById<TextView>(Resource.Id.tv_version).Text = "Version " + PackageManager.GetPackageInfo(PackageName, 0).VersionName;
        }
    }
}
