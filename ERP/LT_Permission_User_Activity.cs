/*
 * Shows a header, the user as "id : name", and the thana name, all taken from the extras of the
 * intent that started the screen; nothing is read or saved here.
 */
using Android.App;
using Android.OS;
using Android.Widget;

namespace ERP
{
    /// <summary>
    /// One user's permission for one thana: shows the user and the thana its caller passes.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_Permission_User_Activity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ActionBar.Hide();
            SetContentView(Resource.Layout.LT_Permission_User);
            FindViewById<TextView>(Resource.Id.tv_header).Text = "User Permission";
            FindViewById<TextView>(Resource.Id.tv_name).Text = Intent.GetStringExtra("_id") + " : " + Intent.GetStringExtra("_name");
            // A missing extra comes back null and concatenates as empty text, leaving "Thana : "
            // on its own.
            FindViewById<TextView>(Resource.Id.tv_thana_name).Text = "Thana : " + Intent.GetStringExtra("_loc_n");
        }
    }
}
