/*
 * Shows the PCL_Action_Bar layout and a toast each time the screen is created. No events are
 * attached.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;

namespace ERP
{
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class PCL_ActionBar_Activity : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.PCL_Action_Bar);

            FindViews();
            HandleEvents();
        }

        private void FindViews()
        {
            // The toast appears on every creation, including a return from the back stack after
            // the process was stopped.
            Toast.MakeText(this, "Action Bar Function", ToastLength.Long).Show();
        }

        private void HandleEvents()
        {

        }


    }
}
