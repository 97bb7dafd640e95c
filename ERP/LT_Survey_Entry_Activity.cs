/*
 * Enters, edits and deletes a survey of five answers and sends it to the web service. FindViews
 * loads three local lists and fills the five spinners from them, and each spinner's position is
 * then used as an index into its list. The buttons move the screen between three states: start
 * (New, Edit), new (Undo, Send) and edit (Undo, Edit, Delete, Send), and every state change first
 * clears the loaded reference. Edit opens the survey search and fills the spinners from the picked
 * survey; Send and Delete go through a yes/no dialog before posting.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;

namespace ERP
{
    /// <summary>
    /// The five survey questions: SASSO chicken, poultry training and keep-poultry (yes/no), and,
    /// only when keep-poultry is "1", the poultry type and its impact. New, Edit (through
    /// LT_Survey_Search_Activity), Send, Delete and Undo work as on the other entry screens.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_Survey_Entry_Activity : Activity
    {
        #region All Initialization
        private BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
        private Spinner spinner_sasso, spinner_training, spinner_keep_poultry, spinner_poultry_type, spinner_poultry_impact;
        private LinearLayout lout_poultry_type, lout_poultry_impact;
        private TextView tv_ref_no;
        private Button btn_new, btn_edit, btn_send, btn_delete, btn_undo;
        /// <summary>
        /// Each list is the source of the matching spinner's items. Positions read from the
        /// spinners index into these lists, and codes from a loaded survey are looked up in them.
        /// </summary>
        private List<BO.Master_BO> list_yes_no, list_poultry_type, list_poultry_impact;
        /// <summary>
        /// Empty for a new survey; the loaded survey's reference decides update on send.
        /// </summary>
        private string _ref_no = "";
        #endregion

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.LT_Survey_Entry_Layout);
            FindViews();
            HandleEvents();
            Initialize_Button();
        }

        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            FindViewById<TextView>(Resource.Id.txtv_title_top).Text = "SURVEY ENTRY";
            spinner_sasso = FindViewById<Spinner>(Resource.Id.spinner_sasso);
            spinner_training = FindViewById<Spinner>(Resource.Id.spinner_training);
            spinner_keep_poultry = FindViewById<Spinner>(Resource.Id.spinner_keep_poultry);
            spinner_poultry_type = FindViewById<Spinner>(Resource.Id.spinner_poultry_type);
            spinner_poultry_impact = FindViewById<Spinner>(Resource.Id.spinner_poultry_impact);
            lout_poultry_type = FindViewById<LinearLayout>(Resource.Id.lout_poultry_type);
            lout_poultry_impact = FindViewById<LinearLayout>(Resource.Id.lout_poultry_impact);
            tv_ref_no = FindViewById<TextView>(Resource.Id.tv_ref_no);
            btn_new = FindViewById<Button>(Resource.Id.btn_new);
            btn_edit = FindViewById<Button>(Resource.Id.btn_edit);
            btn_send = FindViewById<Button>(Resource.Id.btn_send);
            btn_delete = FindViewById<Button>(Resource.Id.btn_del);
            btn_undo = FindViewById<Button>(Resource.Id.btn_undo);

            var temp_db = new TempDatabase_Update();
            list_yes_no = temp_db.Get_YES_NO_List();
            list_poultry_type = temp_db.Get_Survey_Poultry_Type_List();
            list_poultry_impact = temp_db.Get_Survey_Poultry_Impact_List();
            var loader = new LT_Load_Spinner();
            loader.LT_Load_Common_Spinner(this, spinner_sasso, list_yes_no);
            loader.LT_Load_Common_Spinner(this, spinner_training, list_yes_no);
            loader.LT_Load_Common_Spinner(this, spinner_keep_poultry, list_yes_no);
            loader.LT_Load_Common_Spinner(this, spinner_poultry_type, list_poultry_type);
            loader.LT_Load_Common_Spinner(this, spinner_poultry_impact, list_poultry_impact);
        }

        private void HandleEvents()
        {
            btn_new.Click += (s, e) => Initialize_For_Button_New();
            btn_undo.Click += (s, e) => Initialize_Button();
            btn_edit.Click += Btn_edit_Click;
            // Send posts option 1 when no reference is loaded and 2 when a survey was loaded
            // through Edit, while Delete posts 3; the option travels to the server as _op.
            btn_send.Click += (s, e) => Confirm("Info", "Do you want to save ?", _ref_no == "" ? 1 : 2);
            btn_delete.Click += (s, e) => Confirm("Delete Info", "Do you want to delete ?", 3);
            // Picking an answer for question 3 shows or hides questions 4 and 5 at once.
            spinner_keep_poultry.ItemSelected += (s, e) => Show_Poultry_Questions();
        }

        /// <summary>
        /// Questions 4 and 5 are asked only when question 3 is answered "1".
        /// </summary>
        private bool Keeps_Poultry() => list_yes_no[spinner_keep_poultry.SelectedItemPosition]._Code == "1";

        private void Show_Poultry_Questions()
        {
            lout_poultry_type.Visibility = Keeps_Poultry() ? ViewStates.Visible : ViewStates.Gone;
            // The impact layout copies the type layout's visibility, so the two questions appear
            // and disappear together.
            lout_poultry_impact.Visibility = lout_poultry_type.Visibility;
        }

        private void Btn_edit_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(LT_Survey_Search_Activity));
            // Passes the user's own id with option 3. The search screen loads the passed user's
            // records only for option 1 and the own user's otherwise, so both paths give the
            // user's own surveys.
            intent.PutExtra("LT_User_BO", Newtonsoft.Json.JsonConvert.SerializeObject(new BO.LT_User_BO { _id = _me._uid }));
            intent.PutExtra("option", 3); // edit option
            // Both ends of the range are the login date, so the search opens on that one day's
            // surveys until the user changes the dates.
            intent.PutExtra("fr_date", _me._login_date);
            intent.PutExtra("to_date", _me._login_date);
            // Request code 1 is the one OnActivityResult checks.
            StartActivityForResult(intent, 1);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == 1 && resultCode == Result.Ok)
            {
                // Initialize_For_Edit clears _ref_no, so it has to run before Populate_Survey_Info
                // sets the picked survey's reference; the reverse order would send the edit as
                // new.
                Initialize_For_Edit();
                // The search screen returns the tapped row as JSON under its result key, read here
                // as "Survey_BO".
                Populate_Survey_Info(Newtonsoft.Json.JsonConvert.DeserializeObject<BO.Survey_BO>(data.GetStringExtra("Survey_BO")));
            }
        }

        private void Populate_Survey_Info(BO.Survey_BO bo)
        {
            _ref_no = bo._ref_no;
            tv_ref_no.Text = bo._ref_no;
            // FindIndex gives -1 for a code not in the list, and Math.Max turns that into 0, so an
            // unknown code selects the list's first item instead of failing.
            spinner_sasso.SetSelection(Math.Max(0, list_yes_no.FindIndex(m => m._Code == bo._SASSO_Chicken_YESNO_ID)));
            spinner_training.SetSelection(Math.Max(0, list_yes_no.FindIndex(m => m._Code == bo._Poultry_Training_YESNO_ID)));
            spinner_keep_poultry.SetSelection(Math.Max(0, list_yes_no.FindIndex(m => m._Code == bo._Keep_Poultry_YESNO_ID)));
            spinner_poultry_type.SetSelection(Math.Max(0, list_poultry_type.FindIndex(m => m._Code == bo._Poultry_Type_ID)));
            spinner_poultry_impact.SetSelection(Math.Max(0, list_poultry_impact.FindIndex(m => m._Code == bo._Poultry_Impact_ID)));
        }

        private void Confirm(string title, string message, int option)
        {
            Android.App.AlertDialog.Builder mbuilder = new Android.App.AlertDialog.Builder(this);
            View mview = LayoutInflater.Inflate(Resource.Layout.LT_Complain_YesNo_Dialog, null);
            Button btn_yes = mview.FindViewById<Button>(Resource.Id.btn_yes);
            mview.FindViewById<TextView>(Resource.Id.txtv_title).Text = title;
            mview.FindViewById<TextView>(Resource.Id.txtv_message).Text = message;
            mbuilder.SetView(mview);
            var ad = mbuilder.Create();
            ad.Show();
            btn_yes.Click += delegate
            {
                // Disabling Yes on the first tap stops a double tap from sending the same request
                // twice.
                btn_yes.Enabled = false;
                ad.Dismiss();
                Set_LT_Survey_Ins_Upd_Del(option);
            };
            // No only closes the dialog, and nothing is sent.
            mview.FindViewById<Button>(Resource.Id.btn_no).Click += delegate { ad.Dismiss(); };
        }

        private async void Set_LT_Survey_Ins_Upd_Del(int option)
        {
            // Nothing is built or sent without a connection, and the entered answers stay on
            // screen.
            if (!new MyCommon_BLL().isInternetAviable(this))
            {
                new MyMessageForm().Information_Message(this, "Please check your internet connection to send data to server.");
                return;
            }
            BO.Survey_BO bo = new BO.Survey_BO();
            // Empty for a new survey, otherwise the loaded survey's reference for an update or a
            // delete.
            bo._ref_no = _ref_no;
            bo._uid = _me._uid;
            bo._entry_by = _me._uid;
            bo._c_code = _me._cc;
            bo._op = option;
            bo._SASSO_Chicken_YESNO_ID = list_yes_no[spinner_sasso.SelectedItemPosition]._Code;
            bo._Poultry_Training_YESNO_ID = list_yes_no[spinner_training.SelectedItemPosition]._Code;
            bo._Keep_Poultry_YESNO_ID = list_yes_no[spinner_keep_poultry.SelectedItemPosition]._Code;
            // Type and impact are read only when question 3 is "1". Otherwise those fields of the
            // new BO keep their defaults, even if the hidden spinners have a selection.
            if (Keeps_Poultry())
            {
                bo._Poultry_Type_ID = list_poultry_type[spinner_poultry_type.SelectedItemPosition]._Code;
                bo._Poultry_Impact_ID = list_poultry_impact[spinner_poultry_impact.SelectedItemPosition]._Code;
            }

            ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Sending...");
            prodialog.Show();
            try
            {
                BO.Result_BO rbo = await new LT_WebService_Access().Set_LT_Survey_Ins_Upd_Del(bo);
                if (rbo._Result)
                {
                    new MyMessageForm().Succesfull_Message(this, rbo._Message);
                    // After success the screen returns to the start state, which also clears the
                    // reference; the spinner answers are not reset.
                    Initialize_Button();
                }
                else
                {
                    // A refusal leaves the screen as it was, so the user can correct the answers
                    // and send again.
                    new MyMessageForm().Information_Message(this, rbo._Message);
                }
            }
            catch (Exception ex)
            {
                // Network errors and non-success HTTP statuses, which Post turns into exceptions,
                // end up here.
                new MyMessageForm().Failure_Message(this, ex.Message);
            }
            // Runs after both the try and the catch, so the progress dialog is closed on every
            // path once it has been shown.
            prodialog.Dismiss();
        }

        #region Screen control function
        private void Invisible_All_Button()
        {
            btn_new.Visibility = ViewStates.Gone;
            btn_undo.Visibility = ViewStates.Gone;
            btn_delete.Visibility = ViewStates.Gone;
            btn_send.Visibility = ViewStates.Gone;
            btn_edit.Visibility = ViewStates.Gone;
            // Every state change goes through here, so each one also forgets the loaded reference
            // and its display.
            _ref_no = "";
            tv_ref_no.Text = "";
        }

        private void Initialize_Button()
        {
            Invisible_All_Button();
            btn_new.Visibility = ViewStates.Visible;
            btn_edit.Visibility = ViewStates.Visible;
        }

        private void Initialize_For_Button_New()
        {
            Invisible_All_Button();
            btn_undo.Visibility = ViewStates.Visible;
            btn_send.Visibility = ViewStates.Visible;
        }

        private void Initialize_For_Edit()
        {
            Invisible_All_Button();
            btn_undo.Visibility = ViewStates.Visible;
            btn_edit.Visibility = ViewStates.Visible;
            btn_delete.Visibility = ViewStates.Visible;
            btn_send.Visibility = ViewStates.Visible;
        }
        #endregion
    }
}
