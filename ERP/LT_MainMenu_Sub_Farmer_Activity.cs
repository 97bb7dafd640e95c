/*
 * Shows a farmer submenu of five cards, each of which opens another activity when tapped. OnCreate
 * binds the cards and then attaches their click handlers, so HandleEvents relies on FindViews
 * having run first. The view card starts the farmer search with option 2 under request code 1,
 * while the entry screen's Edit button starts the same search with option 1.
 */
using System;
using Android.App;
using Android.OS;
using Android.Graphics;
using Android.Widget;
using Android.Content;
using BO;
using Android.Content.PM;
using Android.Views;
using AndroidX.CardView.Widget;
using Android.Graphics.Drawables;

namespace ERP
{
    [Activity(Label = " ", ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation)]
    public class LT_MainMenu_Sub_Farmer_Activity : Activity
    {
        CardView cv_farmer_entry, cv_farmer_view, cv_visit_entry, cv_visit_report,cv_farmer_report;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LT_MainMenu_Sub_Farmer_Layout);
            FindViews();
            HandleEvents();
        }
        
        private void FindViews()
        {

            // Shows the login user image in the header before the cards are bound.
            new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.home_screen_company_image));

            cv_farmer_entry = FindViewById<CardView>(Resource.Id.cv_farmer_entry);
            cv_farmer_view = FindViewById<CardView>(Resource.Id.cv_farmer_view);
            cv_visit_entry = FindViewById<CardView>(Resource.Id.cv_visit_entry);
            cv_visit_report = FindViewById<CardView>(Resource.Id.cv_visit_report);
            cv_farmer_report = FindViewById<CardView>(Resource.Id.cv_farmer_report);
            
        }
        /// <summary>
        /// Each of the five cards gets exactly one handler; the cards must already be bound by
        /// FindViews.
        /// </summary>
        private void HandleEvents()
        {
            cv_farmer_entry.Click += Cv_Farmer_Entry_Click;
            cv_farmer_view.Click += cv_farmer_view_Click;
            cv_visit_entry.Click += cv_visit_entry_Click;
            cv_visit_report.Click += CV_Visit_Report_Click;
            cv_farmer_report.Click += cv_farmer_report_Click;
        }

        private void Cv_help_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(LT_Software_Company_Info_Activity));
            StartActivity(intent);
        }

        private void cv_farmer_report_Click(object sender, EventArgs e)
        {
            // Opens the farmer report with no extras.
            Intent intent = new Intent(this, typeof(LT_Farmer_Report_Activity));
            StartActivity(intent);
        }

        private void CV_Visit_Report_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(LT_Attendance_Report_Activity));
            // The option extra is the enum value's name as text, produced by string concatenation,
            // so the attendance report screen receives a string rather than a number.
            intent.PutExtra("option", MyEnum.LT_Activity_Options.farmer_visit+"");
            StartActivity(intent);
        }

        private void cv_visit_entry_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(LT_Farmer_Visit_Activity));
            StartActivity(intent);
        }

        private void cv_farmer_view_Click(object sender, EventArgs e)
        {
            try
            {
                Intent i = new Intent(this, typeof(LT_Farmer_Search_Activity));
                // Option 2 sets this launch apart from the entry screen's Edit button, which
                // starts the same search with option 1.
                i.PutExtra("option", 2);
                StartActivityForResult(i, 1);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Opens the farmer form, which starts in its idle state with New and Edit shown.
        /// </summary>
        private void Cv_Farmer_Entry_Click(object sender, EventArgs e)
        {
            try
            {
                Intent intent = new Intent(this, typeof(LT_Farmer_Entry_Activity));
                StartActivity(intent);
            }
            catch (Exception)
            {

            }
        }


    }
}
