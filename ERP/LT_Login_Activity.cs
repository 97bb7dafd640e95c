/*
 * Signs a user in against the web service and prepares the app before opening the main menu. On
 * success, the master lists are saved on the phone and the user is stored as the only saved user.
 * Key user fields are then copied into MyStatic_Class for other screens. This screen finishes
 * afterwards, so going back from the menu does not return to it.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using System;

namespace ERP
{
    /// <summary>
    /// The start: signs the user in, saves the user and the master lists on the phone and opens
    /// the main menu.
    /// </summary>
    [Activity(Label = "ERP", MainLauncher = true, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_Login_Activity : Activity
    {
        #region All Initialization
        EditText et_user_id, et_password;
        Button btn_login;
        #endregion

        #region OnCreate
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ActionBar.Hide();
            SetContentView(Resource.Layout.LT_Login_Layout);
            FindViews();
            HandleEvents();
        }
        #endregion

        #region Uncluttering Codes
        void FindViews()
        {
            et_user_id = FindViewById<EditText>(Resource.Id.et_user_id);
            et_password = FindViewById<EditText>(Resource.Id.et_password);
            btn_login = FindViewById<Button>(Resource.Id.btn_login);
        }

        void HandleEvents()
        {
            btn_login.Click += Btn_login_Click;
        }
        #endregion

        #region Events
        private async void Btn_login_Click(object sender, EventArgs e)
        {
            // The user id is trimmed both for this check and for the request, while the password
            // is used exactly as typed.
            if (et_user_id.Text.Trim() == "" || et_password.Text == "")
            {
                new MyMessageForm().Information_Message(this, "Please enter user id and password.");
                return;
            }
            // Checked before the dialog is shown, so an offline attempt leaves no dialog open.
            if (!new MyCommon_BLL().isInternetAviable(this))
            {
                new MyMessageForm().Information_Message(this, MyMessage_String.no_internet_conn);
                return;
            }

            ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Signing in...");
            prodialog.Show();
            try
            {
                var service = new LT_WebService_Access();
                BO.LT_User_Access_BO _me = await service.Get_User_Login(new BO.LT_User_Access_BO { _uid = et_user_id.Text.Trim(), _pwd = et_password.Text });
                // Any value other than "1" counts as a refusal, and the service's _message is
                // shown as it is.
                if (_me._isvalid_user != "1")
                {
                    // The dialog is dismissed before the message appears, because the return skips
                    // the later dismiss.
                    prodialog.Dismiss();
                    new MyMessageForm().Information_Message(this, _me._message);
                    return;
                }

                var temp_db = new TempDatabase_Update();
                // The master lists are fetched and saved before the user record, so a failure here
                // leaves the previously saved user in place.
                temp_db.Save_Master_Lists(await service.Get_Master_Lists(_me));
                new DataBase().LT_User_Own_Info_Insert(_me);

                MyStatic_Class._User_ID = _me._uid;
                MyStatic_Class._C_Code = _me._cc;
                MyStatic_Class._Login_Date = _me._login_date;
                MyStatic_Class._User_EmpID = _me._empid;
                // Read through the same temp_db after the save above, so it reflects the lists
                // just stored.
                MyStatic_Class._LT_User_With_All = temp_db.Get_Service_Officer_List();

                prodialog.Dismiss();
                StartActivity(new Intent(this, typeof(LT_MainMenu_Activity)));
                Finish();
            }
            catch (Exception ex)
            {
                // Any failure in the service calls or the saves closes the dialog, shows the
                // exception's message and keeps the user on this screen.
                prodialog.Dismiss();
                new MyMessageForm().Failure_Message(this, "Sign-in failed: " + ex.Message);
            }
        }
        #endregion
    }
}
