/*
 * Service submenu with six cards, each opening another screen. Pending, processing, completed and
 * hold all open SR_Service_Request_Activity, with the matching MyEnum.Service value passed under
 * the "option" key. Status opens SR_Service_View_Activity and report opens
 * SR_Service_Report_Activity; both pass the hold value. FindViews must run before HandleEvents,
 * because the handlers attach to the cards it finds.
 */
using Android.App;
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Gms.Ads;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace ERP
{
    [Activity(Label = " ", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_MainMenu_Sub_Service_Activity : Activity
    {
        CardView cv_pending, cv_processing, cv_complete, cv_service_hold, cv_status,cv_service_report;
        AdView adViews1;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The action bar is hidden before base.OnCreate, unlike the other screens, which hide
            // it afterwards.
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LT_MainMenu_Sub_Service_View);
            FindViews();
            HandleEvents();
        }

        private void FindViews()
        {
            new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.image_view));
            cv_pending = FindViewById<CardView>(Resource.Id.cv_sr_pending);
            cv_processing = FindViewById<CardView>(Resource.Id.cv_sr_processing);
            cv_complete = FindViewById<CardView>(Resource.Id.cv_sr_completed);
            cv_service_hold = FindViewById<CardView>(Resource.Id.cv_sr_hold);
            cv_status = FindViewById<CardView>(Resource.Id.cv_sr_status);
            cv_service_report = FindViewById<CardView>(Resource.Id.cv_sr_report);
        }
        private void HandleEvents()
        {
            cv_pending.Click += cv_pending_Click;
            cv_processing.Click += cv_processing_Click;
            cv_complete.Click += cv_completed_Click;
            cv_service_hold.Click += cv_hold_Click;
            cv_status.Click += cv_status_Click;
            cv_service_report.Click += cv_report_Click;
        }
        private void cv_pending_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(SR_Service_Request_Activity));
            intent.PutExtra(MyEnum.Service.option.ToString(), MyEnum.Service.request.ToString());
            StartActivity(intent);
        }
        private void cv_processing_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(SR_Service_Request_Activity));
            intent.PutExtra(MyEnum.Service.option.ToString(), MyEnum.Service.processing.ToString());
            StartActivity(intent);
        }
        private void cv_completed_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(SR_Service_Request_Activity));
            intent.PutExtra(MyEnum.Service.option.ToString(), MyEnum.Service.completed.ToString());
            StartActivity(intent);
        }
        private void cv_hold_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(SR_Service_Request_Activity));
            intent.PutExtra(MyEnum.Service.option.ToString(), MyEnum.Service.hold.ToString());
            StartActivity(intent);
        }
        private void cv_status_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(SR_Service_View_Activity));
            // The status screen is given the hold value, the same value the hold card sends to the
            // request screen.
            intent.PutExtra(MyEnum.Service.option.ToString(), MyEnum.Service.hold.ToString());
            StartActivity(intent);
        }

        private void cv_report_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(SR_Service_Report_Activity));
            intent.PutExtra(MyEnum.Service.option.ToString(), MyEnum.Service.hold.ToString());
            StartActivity(intent);
        }
    }
}
