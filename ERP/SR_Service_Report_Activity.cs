/*
 * Lets the user pick a date range, service status, service officer, report type and output format,
 * then asks the web service for a service report and opens the returned file. OnCreate runs
 * FindViews, HandleEvents and Initial_View in that order, because the handlers and default values
 * need the view fields that FindViews assigns. Both date labels share one picker flow:
 * ShowDatePickerDialog records which label is being edited in Option, and OnDateSet reads it back
 * through UpdateDisplay. On click, each spinner selection becomes a code by indexing a list loaded
 * in Initial_View, so each list must stay in the order its spinner was filled.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using BO;
using System.Collections.Generic;
using static Android.App.DatePickerDialog;
using Android.Graphics;
using System.Threading.Tasks;
using FFImageLoading;

namespace ERP
{
    /// <summary>
    /// Handling orientation and screen-size changes here means rotation does not recreate the
    /// activity, so the chosen dates and spinner selections survive without saved state.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class SR_Service_Report_Activity : Activity, IOnDateSetListener
    {
        string _option = "";

        Button btn_view;
        SpinnerAdapterCommon adapter;
        Spinner spinner_service_status;
        Spinner spinner_officer;
        Spinner spinner_rpt_format;
        Spinner spinner_rpt_type;
        /// <summary>
        /// These lists are indexed by spinner SelectedItemPosition in Btn_Service_report_Click, so
        /// each must match the order its spinner's adapter was filled in.
        /// </summary>
        List<Master_BO> list_officer;
        List<Master_BO> list_service_status;
        List<Master_BO> list_report_type;
        List<Master_BO> list_report_format;
        TextView tv_fr_date;
        TextView tv_to_date;
        DatePickerFragment dialog;
        /// <summary>
        /// Tells UpdateDisplay which date label the open picker writes to: 1 for From, 2 for To,
        /// and any other value writes both.
        /// </summary>
        int Option;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            this.ActionBar.Hide();
            // Create your application here

            // set layout
            SetContentView(Resource.Layout.SR_Service_Report_Dialog_Layout);

            // find view
            this.FindViews();

            // handle
            this.HandleEvents();

            // initial
            this.Initial_View();
        }
        #region FindView
        void FindViews()
        {
            MyCommon_BLL mcbll = new MyCommon_BLL();
            mcbll.Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.iv_logo));

            spinner_officer = FindViewById<Spinner>(Resource.Id.spinner_service_officer);
            spinner_service_status = FindViewById<Spinner>(Resource.Id.spinner_service_status);
            spinner_rpt_type = FindViewById<Spinner>(Resource.Id.spinner_report);
            spinner_rpt_format = FindViewById<Spinner>(Resource.Id.spinner_format);
            btn_view = FindViewById<Button>(Resource.Id.btn_view);
            tv_fr_date = FindViewById<TextView>(Resource.Id.tv_fr_date);
            tv_to_date = FindViewById<TextView>(Resource.Id.tv_to_date);

            //get value start
            _option = this.Intent.GetStringExtra("option");

            // focus
            this.FindViewById<RelativeLayout>(Resource.Id.relative_focus).RequestFocus();
        }
        #endregion
        #region HandleEvents

        void HandleEvents()
        {
            btn_view.Click += Btn_Service_report_Click;

            tv_fr_date.Click += delegate
            {
                this.ShowDatePickerDialog(tv_fr_date, 1);
            };

            tv_to_date.Click += delegate
            {
                this.ShowDatePickerDialog(tv_to_date, 2);
            };
        }

        #endregion

        #region Initial View

        void Initial_View()
        {
            // Defaults the range to the first day of the login date's month through the login date
            // itself; if _Login_Date cannot be parsed, Convert.ToDateTime throws and the catch
            // below shows a failure message.
            try
            {
                // Default Date(s)
                tv_fr_date.Text = new MyCommon_BLL().Date_Get_First_Day_Of_Month(Convert.ToDateTime(MyStatic_Class._Login_Date));
                tv_to_date.Text = MyStatic_Class._Login_Date;

                // Load Service Status
                new LT_Load_Spinner().LT_Load_Service_Status_With_All(this, spinner_service_status);
                // Keeps a reference to the static list so a spinner position can be mapped back to
                // its _Code on click.
                list_service_status = MyStatic_Class._Service_Status_With_All; // save in local list

                // Load Service Officers with all
                list_officer = MyStatic_Class._LT_User_With_All;
                new LT_Load_Spinner().LT_Load_Service_Officer(this, spinner_officer, list_officer);

                // Load Report Format
                new LT_Load_Spinner().Load_Report_Format(this, spinner_rpt_format);
                // Points at the same static list that Btn_Service_report_Click indexes directly
                // for the format code.
                list_report_format = MyStatic_Class._Report_Format; // save in local list

                // Load Report Type
                list_report_type = new MyCommon_BLL().LT_Get_Report_Info("8");
                // The fetched list is both passed to the loader and kept in list_report_type,
                // whose _Name_One supplies the report file name on click.
                new LT_Load_Spinner().Load_Report_Information(this, spinner_rpt_type, list_report_type);
            }
            catch (Exception ex)
            {
                new MyMessageForm().Failure_Message(this, ex.Message);
            }
        }

        #endregion

        #region Show Date Picker Dialog

        void ShowDatePickerDialog(TextView tv_control, int local_option)
        {
            // An empty label opens the picker on today's date; otherwise the label text is parsed,
            // and text that cannot be parsed makes Convert.ToDateTime throw here.
            if (tv_control.Text == "")
            {
                dialog = new DatePickerFragment(this, DateTime.Now, this);
            }
            else
            {
                dialog = new DatePickerFragment(this, Convert.ToDateTime(tv_control.Text), this);
            }
            // Stored before the dialog shows because OnDateSet gets no reference to the label that
            // opened the picker.
            this.Option = local_option;
            dialog.Show(this.FragmentManager, null);
        }

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // Android's DatePicker counts months from 0, so monthOfYear 0 becomes January (1) and
            // 11 becomes December (12).
            DateTime selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);

            UpdateDisplay(selectedDate);
        }

        void UpdateDisplay(DateTime selectedDate)
        {
            // Labels are written as yyyy-MM-dd, the shape the click handler later reads back with
            // DateTime.Parse.
            if (this.Option == 1)
            {
                this.tv_fr_date.Text = (selectedDate.ToString("yyyy-MM-dd"));
            }
            else if (this.Option == 2)
            {
                this.tv_to_date.Text = (selectedDate.ToString("yyyy-MM-dd"));
            }
            else
            {
                this.tv_fr_date.Text = (selectedDate.ToString("yyyy-MM-dd"));
                this.tv_to_date.Text = (selectedDate.ToString("yyyy-MM-dd"));
            }
        }

        #endregion

        private void Btn_Service_report_Click(object sender, EventArgs e)
        {
            try
            {
                Result_BO res_bo = new Result_BO();
                Report_BO rep_bo = new Report_BO();
                LT_Report_BO bo = new LT_Report_BO();

                // The trimmed label text is used as the date string; the text holds no {0}
                // placeholder, so string.Format returns it unchanged.
                bo._from_date = string.Format(tv_fr_date.Text.Trim(), "yyyy-MM-dd");
                bo._to_date = string.Format(tv_to_date.Text.Trim(), "yyyy-MM-dd");

                // Date Validation
                if (DateTime.Parse(bo._from_date).Subtract(DateTime.Parse(bo._to_date)).Days > 0)
                {
                    // Only a positive day difference is rejected. From on the 5th and To on the
                    // 3rd gives 2 and stops here, while equal dates give 0 and go through.
                    new MyMessageForm().Information_Message(this, "To date cannot less than From date. Please enter valid date.");
                    return;
                }

                // Each SelectedItemPosition indexes the list captured in Initial_View; an empty
                // list or no selection (-1) makes the index throw, and the outer catch reports it.
                bo._report_file_name = list_report_type[spinner_rpt_type.SelectedItemPosition]._Name_One;
                bo._report_format = MyStatic_Class._Report_Format[spinner_rpt_format.SelectedItemPosition]._Code;
                bo._sub_user_id = list_officer[spinner_officer.SelectedItemPosition]._Code;
                bo._ser_status = list_service_status[spinner_service_status.SelectedItemPosition]._Code;
                bo._user_id = MyStatic_Class._User_ID.ToString();
                bo._cc = MyStatic_Class._C_Code.ToString();

                bo._option = 7; // LT_Service

                var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, MyMessage_String.loading_report);
                prodialog.Show();

                // The web call and report display run on a new thread so the UI thread returns at
                // once while the progress dialog shows; toasts are posted back with RunOnUiThread.
                new System.Threading.Thread(new System.Threading.ThreadStart(async () =>
                {
                    try
                    {
                        rep_bo = new LT_WebService_Access().Report_Get_Service_Report(bo);

                        // A false _res_status toasts the service's message; a true one passes the
                        // returned bytes, the static report name and the chosen format to
                        // Show_Report, and its failure message is toasted too.
                        if (rep_bo._res_status)
                        {
                            res_bo = new MyCommon_BLL().Show_Report(rep_bo._File_Byte, MyStatic_Class._Report_Name, bo._report_format, this);

                            for (int i = 0; i < 1; i++)
                                await Task.Delay(1);

                            if (!res_bo._Result)
                            {
                                RunOnUiThread(() => Toast.MakeText(this, res_bo._Message, ToastLength.Long).Show());
                            }
                        }
                        else
                            RunOnUiThread(() => Toast.MakeText(this, rep_bo._res_message, ToastLength.Long).Show());

                    }
                    catch (Exception ex)
                    {
                        RunOnUiThread(() => Toast.MakeText(this, ex.Message, ToastLength.Long).Show());
                    }

                    // Reached after success, a service failure or a caught exception, so every
                    // path through the thread dismisses the progress dialog.
                    prodialog.Dismiss();
                })).Start();
            }
            catch (Exception ex)
            {
                // Catches only errors raised before the thread starts, such as date parsing or
                // list indexing; errors on the thread are handled by its own catch.
                new MyMessageForm().Failure_Message(this, ex.Message);
            }
        }
        private async Task Populate_ListView()
        {
            try
            {
                LT_Service_BO bo = new LT_Service_BO();
                bo.uid = MyStatic_Class._User_ID.ToString();
                bo.fr = string.Format(tv_fr_date.Text.Trim(), "yyyy-MM-dd");
                bo.to = string.Format(tv_to_date.Text.Trim(), "yyyy-MM-dd");
                bo.s_status = list_service_status[spinner_service_status.SelectedItemPosition]._Code;
                bo.s_by = list_officer[spinner_officer.SelectedItemPosition]._Code;
                bo.op = "7";
            }
            catch (Exception ex) // Error
            {
            }
        }
    }
}
