/*
 * Shows one contact person of a customer for editing and sends an insert, update or delete request
 * to the web service. OnCreate reads the record passed in the intent as JSON, binds the views and
 * fills them from that record. The Save and Delete buttons each ask for confirmation in a custom
 * yes/no dialog before calling Set_LT_Customer_Ins_Upd_Del with an option code. That method copies
 * the screen back into a new record and sends it on a background thread. On success it finishes
 * with Result.Ok, so the calling screen can react.
 */
using Android.App;
using Android.Content;
using Android.Gms.Ads;
using Android.OS;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using System;

namespace ERP
{
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_Customer_CP_Entry_Activity : Activity
    {
        #region<ATTRIBUTE>
        TextView tv_cid, tv_ref, et_customer_name, et_customer_address;

        EditText et_contact_person_name, et_contact_person_desig, et_contact_person_email, et_contact_person_mobile, et_department;

        Button btn_send, btn_delete;

        /// <summary>
        /// Record received from the caller; OnCreate replaces this default instance, and its _ref
        /// decides whether Delete is offered.
        /// </summary>
        BO.LT_Customer_CP_BO _cbo = new BO.LT_Customer_CP_BO();
        int _option;
        AdView adViews1;
        #endregion

        #region<METHOD>

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.LT_Customer_CP_Entry_View);

            // This must run before FindViews, which reads _cbo._ref to choose the buttons, and
            // before Initial_View, which copies every field of _cbo onto the screen.
            _cbo = JsonConvert.DeserializeObject<BO.LT_Customer_CP_BO>(Intent.GetStringExtra("LT_Customer_CP_BO"));

            FindViews();
            HandleEvents();
            Initial_View();
        }

        #region<VIEW_ASSIGN_AND_EVENT_ASSIGN_AND_CALLING_METHOD>
        private void FindViews()
        {
            FindViewById<TextView>(Resource.Id.textViewHeading).Text = "CONTACT PERSON ENTRY";
            new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.image_view));

            tv_ref = FindViewById<TextView>(Resource.Id.tv_ref);
            tv_cid = FindViewById<TextView>(Resource.Id.tv_cid);

            et_customer_name = FindViewById<TextView>(Resource.Id.et_customer_name);
            et_customer_address = FindViewById<TextView>(Resource.Id.et_customer_address);

            et_contact_person_name = FindViewById<EditText>(Resource.Id.et_contact_person_name);
            et_contact_person_desig = FindViewById<EditText>(Resource.Id.et_contact_person_desig);
            et_contact_person_email = FindViewById<EditText>(Resource.Id.et_contact_person_email);
            et_contact_person_mobile = FindViewById<EditText>(Resource.Id.et_contact_person_mobile);
            et_department = FindViewById<EditText>(Resource.Id.et_department);

            btn_send = FindViewById<Button>(Resource.Id.btn_send);
            btn_delete = FindViewById<Button>(Resource.Id.btn_delete);

            // Initialize_Button hides both buttons and blanks the form, so both buttons are shown
            // again just below. Delete is then hidden when the record has no reference.
            Initialize_Button();
            btn_send.Visibility = ViewStates.Visible;
            btn_delete.Visibility = ViewStates.Visible;
            // clear_form never touches tv_ref, so it is blanked here; Populate_Customer_Info later
            // fills it from _cbo._ref.
            tv_ref.Text = "";
            if (_cbo._ref == "" || _cbo._ref == null)
            {
                btn_delete.Visibility = ViewStates.Gone;
            }

            FindViewById<RelativeLayout>(Resource.Id.MainLayout).RequestFocus();
        }

        private void HandleEvents()
        {
            btn_send.Click += Btn_send_Click;
            btn_delete.Click += Btn_Delete_Click;
        }

        private void Initial_View()
        {
            // Any error while filling the views is swallowed, leaving the form partly or fully
            // empty.
            try
            {
                Populate_Customer_Info();
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region<CONTROL_EVENT_METHOD>

        private void Btn_send_Click(object sender, EventArgs e)
        {
            try
            {
                // The connection is checked here before the dialog opens, and again when the
                // request is sent.
                if (new MyCommon_BLL().isInternetAviable(this) == false)
                {
                    new MyMessageForm().Information_Message(this, "Please check your internet connection to send data to server.");
                    return;
                }
                AlertDialog.Builder confirm_update_dialog = new AlertDialog.Builder(this);

                View dialogView = LayoutInflater.Inflate(Resource.Layout.MyCustom_YesNo_Form, null);

                Button btn_yes = dialogView.FindViewById<Button>(Resource.Id.button1);
                Button btn_no = dialogView.FindViewById<Button>(Resource.Id.button2);
                TextView tv_msg_header = dialogView.FindViewById<TextView>(Resource.Id.textView1);
                TextView tv_msg_body = dialogView.FindViewById<TextView>(Resource.Id.textView2);

                tv_msg_header.Text = "Info";
                tv_msg_body.Text = "Do you want to save ?";
                confirm_update_dialog.SetView(dialogView);
                AlertDialog ad = confirm_update_dialog.Create();
                ad.Show();

                btn_yes.Click += delegate
                {
                    // Disabling Yes stops a second tap from sending the same request twice.
                    btn_yes.Enabled = false;
                    ad.Dismiss();
                    // An empty reference gives option 1 and an existing one gives option 2. The
                    // Delete button sends option 3, so the server receives one code for each
                    // action.
                    Set_LT_Customer_Ins_Upd_Del(tv_ref.Text == "" ? 1 : 2);
                };

                btn_no.Click += delegate
                {
                    // Dismiss closes the dialog for good; pressing Save again builds and shows a new
                    // dialog.
                    ad.Dismiss();
                };
            }
            catch (Exception)
            {
            }
        }

        private void Btn_Delete_Click(object sender, EventArgs e)
        {
            try
            {
                // Same confirmation flow as Save, but Yes always sends option 3 whatever is on
                // screen.
                if (new MyCommon_BLL().isInternetAviable(this) == false)
                {
                    new MyMessageForm().Information_Message(this, "Please check your internet connection to send data to server.");
                    return;
                }
                AlertDialog.Builder confirm_update_dialog = new AlertDialog.Builder(this);

                View dialogView = LayoutInflater.Inflate(Resource.Layout.MyCustom_YesNo_Form, null);

                Button btn_yes = dialogView.FindViewById<Button>(Resource.Id.button1);
                Button btn_no = dialogView.FindViewById<Button>(Resource.Id.button2);
                TextView tv_msg_header = dialogView.FindViewById<TextView>(Resource.Id.textView1);
                TextView tv_msg_body = dialogView.FindViewById<TextView>(Resource.Id.textView2);

                tv_msg_header.Text = "Delete Info";
                tv_msg_body.Text = "Do you want to delete ?";
                confirm_update_dialog.SetView(dialogView);
                AlertDialog ad = confirm_update_dialog.Create();
                ad.Show();

                btn_yes.Click += delegate
                {
                    btn_yes.Enabled = false;
                    ad.Dismiss();
                    Set_LT_Customer_Ins_Upd_Del(3);
                };

                btn_no.Click += delegate
                {
                    ad.Dismiss();
                };
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region<CUSTOM_METHOD>
        #region<MAIN_METHOD>
        private void Populate_Customer_Info()
        {
            // Fields are blanked first, so a null property on _cbo leaves its view empty rather
            // than showing stale text.
            clear_form();
            tv_cid.Text = _cbo._cid;
            tv_ref.Text = _cbo._ref;
            et_customer_name.Text = _cbo._cnm;
            et_customer_address.Text = _cbo._cad;
            et_contact_person_name.Text = _cbo._pnm;
            et_contact_person_desig.Text = _cbo._pdg;
            et_contact_person_email.Text = _cbo._pem;
            et_contact_person_mobile.Text = _cbo._pmo;
            et_department.Text = _cbo._dep;
        }

        /// <summary>
        /// Resets every field except tv_ref, which keeps the reference that decides the option code
        /// in Btn_send_Click.
        /// </summary>
        private void clear_form()
        {
            tv_cid.Text = "";
            et_customer_name.Text = "";
            et_customer_address.Text = "";
            et_contact_person_name.Text = "";
            et_contact_person_desig.Text = "";
            et_contact_person_email.Text = "";
            et_contact_person_mobile.Text = "";
            et_department.Text = "";
        }
        private async void Set_LT_Customer_Ins_Upd_Del(int Option)
        {
            try
            {
                // Checked again because the connection may drop while the confirmation dialog is
                // open.
                if (new MyCommon_BLL().isInternetAviable(this) == false)
                {
                    new MyMessageForm().Information_Message(this, MyMessage_String.no_internet_conn);
                    return;
                }

                // A blank or whitespace-only customer name stops every option, including delete,
                // before anything is sent.
                if (et_customer_name.Text.Trim() == "")
                {
                    new MyMessageForm().Information_Message(this, "Please eneter customer name.");
                    return;
                }

                // The request is built from the views on the UI thread, before the worker thread
                // starts, so the worker never reads a view. Company code and user id come from
                // MyStatic_Class, not from the screen.
                BO.LT_Customer_CP_BO cbo = new BO.LT_Customer_CP_BO();

                cbo._ref = tv_ref.Text.Trim();
                cbo._cid = tv_cid.Text.Trim();
                cbo._cc = MyStatic_Class._C_Code.ToString();
                cbo._cnm = et_customer_name.Text.Trim();
                cbo._cad = et_customer_address.Text.Trim();
                cbo._pnm = et_contact_person_name.Text.Trim();
                cbo._pdg = et_contact_person_desig.Text.Trim();
                cbo._pem = et_contact_person_email.Text.Trim();
                cbo._pmo = et_contact_person_mobile.Text.Trim();
                cbo._dep = et_department.Text.Trim();
                cbo._uid = MyStatic_Class._User_ID;
                // The option travels as text, for example 2 becomes "2".
                cbo._op = Option.ToString();

                ProgressDialog prodialog;
                prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Sending...");

                try
                {
                    prodialog.Show();
                    // The web call runs on a new thread. Every UI change inside it is wrapped in
                    // RunOnUiThread.
                    new System.Threading.Thread(new System.Threading.ThreadStart(async () =>
                    {
                        try
                        {
                            BO.Result_BO rbo = new BO.Result_BO();
                            rbo = await new LT_WebService_Access().Set_LT_Customer_CP_Ins_Upd_Del(cbo);
                            if (rbo._Result)
                            {

                                // On success the form is reset and the activity finishes with
                                // Result.Ok, so the caller gets control back with an empty intent.
                                RunOnUiThread(() =>
                                {
                                    new MyMessageForm().Succesfull_Message(this, rbo._Message);
                                    Initialize_Button();
                                    Intent intent = new Intent(this, typeof(LT_Customer_Entry_Activity));
                                    SetResult(Result.Ok, intent);
                                    Finish();
                                });
                            }
                            else
                            {
                                // A failed result keeps the screen and its values, so the user can
                                // correct them and send again.
                                RunOnUiThread(() =>
                                {
                                    new MyMessageForm().Information_Message(this, rbo._Message);
                                });
                            }
                        }
                        catch (Exception ex)
                        {
                            RunOnUiThread(() => new MyMessageForm().Failure_Message(this, ex.Message));
                        }
                        // This runs after success, failure or an exception, so the progress dialog
                        // is closed in every case.
                        prodialog.Dismiss();
                    })).Start();
                }
                catch
                {
                }
            }
            catch
            {
            }
        }
        #endregion

        #region<DISPLAY_ON/VISIBLE_METHOD>

        /// <summary>
        /// Hides both buttons and blanks the form in one step.
        /// </summary>
        void Invisible_All_Button()
        {
            btn_delete.Visibility = ViewStates.Gone;
            btn_send.Visibility = ViewStates.Gone;
            clear_form();

        }
        #endregion

        #region<WINDOWS_CUSTOM_METHOD>

        /// <summary>
        /// Invisible_All_Button already calls clear_form, so the form is blanked twice here.
        /// </summary>
        void Initialize_Button()
        {
            Invisible_All_Button();
            clear_form();
        }

        /// <summary>
        /// Leaves only the Save button visible.
        /// </summary>
        void Initialize_For_Button_New()
        {
            Invisible_All_Button();
            btn_send.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Shows both Save and Delete.
        /// </summary>
        void Initialize_For_Edit()
        {
            Invisible_All_Button();
            btn_delete.Visibility = ViewStates.Visible;
            btn_send.Visibility = ViewStates.Visible;
        }

        #endregion
        #endregion
        #endregion
    }
}
