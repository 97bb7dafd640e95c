/*
 * Builds a report request from two dates, a sales location and a format, and asks the server to
 * render it. OnCreate finds the views, wires the date pickers and the report button, then fills
 * the defaults: the first day of the login month to the login date, plus both spinners. Subclasses
 * change only the protected title and report file name in their constructors, which run before
 * OnCreate reads them. The report call blocks, so it runs on its own thread and hands any message
 * back to the UI thread as a toast.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using System;
using System.Collections.Generic;

namespace ERP
{
    /// <summary>
    /// Meeting report for a date range and sales location, in the chosen format. The agent,
    /// outlet and survey reports are this screen with another title and report.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_Meeting_Report_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        /// <summary>
        /// These are protected so the outlet and survey report screens can replace them; the title
        /// is read in FindViews and the file name in the click handler.
        /// </summary>
        protected string _title = "Meeting Report";
        protected string _report_file_name = "Lt_Meeting_Info";

        private BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
        private TextView tv_fr_date, tv_to_date;
        private Spinner spinner_rpt_format, spinner_location;
        private Button btn_report;
        private List<BO.Master_BO> list_location;
        private DatePickerFragment dialog;
        /// <summary>
        /// Which date box the next OnDateSet writes to: 1 for the from date, 2 for the to date.
        /// </summary>
        private int Option;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.LT_Report_Layout);
            FindViews();
            HandleEvents();
            Initial_View();
        }

        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            FindViewById<TextView>(Resource.Id.textView_heading).Text = _title;
            tv_fr_date = FindViewById<TextView>(Resource.Id.tv_fr_date);
            tv_to_date = FindViewById<TextView>(Resource.Id.tv_to_date);
            spinner_location = FindViewById<Spinner>(Resource.Id.spinner_location);
            spinner_rpt_format = FindViewById<Spinner>(Resource.Id.rpt_spinner_report_format);
            btn_report = FindViewById<Button>(Resource.Id.btn_report);
        }

        private void HandleEvents()
        {
            tv_fr_date.Click += delegate { ShowDatePickerDialog(tv_fr_date, 1); };
            tv_to_date.Click += delegate { ShowDatePickerDialog(tv_to_date, 2); };
            btn_report.Click += Btn_report_Click;
        }

        private void Initial_View()
        {
            tv_fr_date.Text = new MyCommon_BLL().Date_Get_First_Day_Of_Month(Convert.ToDateTime(_me._login_date));
            tv_to_date.Text = _me._login_date;
            // The location list and the spinner are loaded by separate calls, and the spinner's
            // selected position indexes this list, so both must keep the same order.
            list_location = new TempDatabase_Update().Get_SalesLocation_List_With_All();
            new LT_Load_Spinner().LT_Load_Sales_Location_With_All(this, spinner_location);
            new LT_Load_Spinner().Load_Report_Format(this, spinner_rpt_format);
        }

        private void ShowDatePickerDialog(TextView tv_control, int local_option)
        {
            // The picker opens on the date already in the box, so the box must hold a parseable
            // date.
            dialog = new DatePickerFragment(this, Convert.ToDateTime(tv_control.Text), this);
            Option = local_option;
            dialog.Show(FragmentManager, null);
        }

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // DatePicker months are zero-based.
            (Option == 1 ? tv_fr_date : tv_to_date).Text = new DateTime(year, monthOfYear + 1, dayOfMonth).ToString("yyyy-MM-dd");
        }

        private void Btn_report_Click(object sender, EventArgs e)
        {
            // From minus to, in whole days: a from date one day after the to date gives 1 and is
            // refused, while equal dates give 0 and pass.
            if (DateTime.Parse(tv_fr_date.Text).Subtract(DateTime.Parse(tv_to_date.Text)).Days > 0)
            {
                new MyMessageForm().Information_Message(this, "To date cannot less than from date. Please enter valid date.");
                return;
            }
            var json_req = new BO.LT_Report_BO();
            json_req._report_file_name = _report_file_name;
            json_req._from_date = tv_fr_date.Text;
            json_req._to_date = tv_to_date.Text;
            json_req._loc_code = list_location[spinner_location.SelectedItemPosition]._Code;
            // The format spinner's position indexes the shared report format list, in the same way
            // the location position indexes list_location.
            json_req._report_format = MyStatic_Class._Report_Format[spinner_rpt_format.SelectedItemPosition]._Code;
            json_req._user_id = _me._uid;
            json_req._cc = _me._cc;

            ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, MyMessage_String.loading_report);
            prodialog.Show();
            // The report is fetched synchronously, so it runs on a separate thread.
            new System.Threading.Thread(() =>
            {
                try
                {
                    BO.Report_BO json_res = new LT_WebService_Access().Get_Report(json_req);
                    // On success the server's bytes go to Show_Report and its message is kept;
                    // otherwise the server's own message is kept. An empty message shows no toast.
                    string message = json_res._res_status ? new MyCommon_BLL().Show_Report(json_res._File_Byte, MyStatic_Class._Report_Name, json_req._report_format, this)._Message : json_res._res_message;
                    if (message != "")
                    {
                        // Toasts are made on the UI thread, hence RunOnUiThread from this worker
                        // thread.
                        RunOnUiThread(() => Toast.MakeText(this, message, ToastLength.Short).Show());
                    }
                }
                catch (Exception ex)
                {
                    RunOnUiThread(() => Toast.MakeText(this, ex.Message, ToastLength.Short).Show());
                }
                prodialog.Dismiss();
            }).Start();
        }
    }
}
