/*
 * Shows the main menu. On creation it loads the signed-in user's record from the local database
 * and puts their picture and name at the top. It then wires each of the six cards so that a tap
 * starts that card's sub-menu activity.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using System;

namespace ERP
{
    /// <summary>
    /// The main menu: the signed-in user's name and a card for each sub-menu.
    /// </summary>
    [Activity(Label = " ", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_MainMenu_Activity : Activity
    {
        #region All Initialization
        BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
        #endregion

        #region OnCreate
        protected override void OnCreate(Bundle savedInstanceState)
        {
            this.ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LT_MainMenu_Layout);
            FindViews();
        }
        #endregion

        #region Uncluttering Codes
        void FindViews()
        {
            // _me is replaced with the locally stored record of the signed-in user, and only its
            // name is read here.
            _me = new DataBase().LT_User_Own_Info_Select();
            new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.img_me));
            FindViewById<TextView>(Resource.Id.tv_user_name).Text = _me._name;
            Join(Resource.Id.cv_meeting, typeof(LT_MainMenu_Sub_Meeting_Activity));
            Join(Resource.Id.cv_agent, typeof(LT_MainMenu_Sub_Agent_Activity));
            Join(Resource.Id.cv_outlet, typeof(LT_MainMenu_Sub_Outlet_Activity));
            Join(Resource.Id.cv_survey, typeof(LT_MainMenu_Sub_Survey_Activity));
            Join(Resource.Id.cv_farmer, typeof(LT_MainMenu_Sub_Farmer_Activity));
            Join(Resource.Id.cv_service, typeof(LT_MainMenu_Sub_Service_Activity));
        }

        /// <summary>
        /// Opens the sub-menu when the card is tapped.
        /// </summary>
        void Join(int card_id, Type sub_menu)
        {
            // Each call captures its own sub_menu type in the lambda, so every card opens its own
            // screen. A card id missing from the layout gives null here, and the subscription
            // throws.
            FindViewById<AndroidX.CardView.Widget.CardView>(card_id).Click += (s, e) => StartActivity(new Intent(this, sub_menu));
        }
        #endregion
    }
}
