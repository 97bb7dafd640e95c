/*
 * Presents a menu with two cards leading to the meeting entry and meeting report screens. OnCreate
 * sets the layout and then calls FindViews and HandleEvents in that order: the first reads the
 * current user's info from DataBase, gives the img_me view to MyCommon_BLL and stores both cards,
 * and the second binds each card's Click to a handler that starts one activity.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;
using System.Linq;
using static Android.Widget.AdapterView;

namespace ERP
{
    /// <summary>
    /// Rotation and screen-size changes are handled in place, so the activity is not rebuilt and
    /// OnCreate runs once per launch.
    /// </summary>
    [Activity(Label = " ", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_MainMenu_Sub_Meeting_Activity : Activity
    {

        #region All Initialization
        BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
        AndroidX.CardView.Widget.CardView cv_meeting_entry;
        AndroidX.CardView.Widget.CardView cv_meeting_report;
        #endregion


        #region OnCreate
        protected override void OnCreate(Bundle savedInstanceState)
        {
            this.ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            // The content view must be set before FindViews, because lookups by id on an empty
            // view tree return null and HandleEvents would then fail.
            SetContentView(Resource.Layout.lt_main_menu_sub_meeting);
            FindViews();
            HandleEvents();
        }
        #endregion


        #region Uncluttering Codes
        void FindViews()
        {
            // object creation
            var objDataBase = new DataBase();
            var objMyCommon_BLL = new MyCommon_BLL();
            _me = objDataBase.LT_User_Own_Info_Select();
            objMyCommon_BLL.Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.img_me));

            // Assign from sql user access
            cv_meeting_entry = FindViewById<AndroidX.CardView.Widget.CardView>(Resource.Id.cv_meeting_entry);
            cv_meeting_report = FindViewById<AndroidX.CardView.Widget.CardView>(Resource.Id.cv_meeting_report);
        }
        void HandleEvents()
        {
            cv_meeting_entry.Click += cv_meeting_entry_Click;
            cv_meeting_report.Click += cv_meeting_report_Click;
        }
        #endregion


        #region Events
        private void cv_meeting_entry_Click(object sender, EventArgs e)
        {
            // Each tap starts a new instance of the target screen on top of this one.
            var nextScreen = new Intent(this, typeof(LT_Meeting_Entry_Activity));
            StartActivity(nextScreen);
        }
        private void cv_meeting_report_Click(object sender, EventArgs e)
        {
            var nextScreen = new Intent(this, typeof(LT_Meeting_Report_Activity));
            StartActivity(nextScreen);
        }
        #endregion
    }
}
