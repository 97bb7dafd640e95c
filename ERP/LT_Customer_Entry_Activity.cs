using Android.App;
using Android.OS;
using Android.Widget;

namespace ERP
{
    /// <summary>
    /// Customer entry: the class the contact-person screens name in their result intents.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_Customer_Entry_Activity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ActionBar.Hide();
            SetContentView(Resource.Layout.LT_Customer_Entry);
            FindViewById<TextView>(Resource.Id.tv_header).Text = "Customer Entry";
        }
    }
}
