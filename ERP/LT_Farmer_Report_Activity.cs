/*
 * Requests a farmer report from the web service and opens the returned file. OnCreate loads the
 * signed-in user's record from the local database and fills three spinners: report format, sales
 * location, and a filter loaded from the gender list. The report button maps each spinner's
 * selected position to the matching list entry and builds the request. It runs the web call on a
 * background thread behind a progress dialog and shows a toast when the call or the opening of the
 * file fails.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;

namespace ERP
{
    [Activity(Label = ""
        , ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation)]
    public class LT_Farmer_Report_Activity : Android.App.Activity
    {
        private Button btn_get_location, btn_attendance_report;
        /// <summary>
        /// Replaced in FindViews by the stored user record; its _uid and _cc go into every report
        /// request.
        /// </summary>
        private BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
        private SpinnerAdapterCommon adapter;
        private Spinner spinner_rpt_format, spinner_location, spinner_tpec;
        /// <summary>
        /// Spinner positions index straight into these lists, so each list must hold the same
        /// entries in the same order as its spinner's items; spinner_tpec is filled from
        /// list_gender and read back through it.
        /// </summary>
        private List<BO.Master_BO> list_location, list_gender, list_report_format;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.TP_31_Report);
            FindViews();
            HandleEvents();
            Initial_View();
        }

        private void FindViews()
        {
            DataBase my_db = new DataBase();

            _me = my_db.LT_User_Own_Info_Select();

            MyCommon_BLL dbcommon = new MyCommon_BLL();
            dbcommon.Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.img_login_user_Image));

            spinner_location = FindViewById<Spinner>(Resource.Id.spinner_location);
            spinner_tpec = FindViewById<Spinner>(Resource.Id.spinner_tpec);
            spinner_rpt_format = FindViewById<Spinner>(Resource.Id.rpt_spinner_report_format);
            btn_get_location = FindViewById<Button>(Resource.Id.btn_get_location);
            btn_attendance_report = FindViewById<Button>(Resource.Id.btn_attendance_report);

            TextView tv_header_name = FindViewById<TextView>(Resource.Id.textView_heading);
            tv_header_name.Text = "Farmer Report";

            RelativeLayout relativeLayout_MainView = FindViewById<RelativeLayout>(Resource.Id.relativeLayout_MainView);
            relativeLayout_MainView.RequestFocus();
        }

        private void HandleEvents()
        {
            btn_attendance_report.Click += Btn_attendance_report_Click;
        }

        private void Initial_View()
        {
            try
            {
                TempDatabase_Update my_temp_db = new TempDatabase_Update();
                list_gender = my_temp_db.Get_Gender_List_With_All();
                list_location = my_temp_db.Get_SalesLocation_List_With_All();
                list_report_format = my_temp_db.Get_Report_Format_List();

                LT_Load_Spinner my_common_spinner = new LT_Load_Spinner();
                my_common_spinner.Load_Report_Format(this, spinner_rpt_format);
                my_common_spinner.LT_Load_Sales_Location_With_All(this, spinner_location);
                my_common_spinner.LT_Load_Common_Spinner(this, spinner_tpec, list_gender);
            }
            catch { }
        }

        private void Btn_attendance_report_Click(object sender, EventArgs e)
        {
            var json_req = new BO.LT_Report_BO();
            var json_res = new BO.Report_BO();
            var res_bo = new BO.Result_BO();

            try
            {
                json_res = new BO.Report_BO();
                json_req = new BO.LT_Report_BO();

                json_req._report_file_name = "Lt_Farmer_Info";
                // SelectedItemPosition is -1 when a spinner has no selection; indexing then throws
                // before the dialog is shown, and the outer catch drops the click without a
                // message.
                json_req._loc_code = list_location[spinner_location.SelectedItemPosition]._Code;
                json_req._sub_user_id = "0";
                // The format list is read again here instead of from list_report_format; either
                // way, the position must match the order Load_Report_Format gives the spinner.
                json_req._report_format = new TempDatabase_Update().Get_Report_Format_List()[spinner_rpt_format.SelectedItemPosition]._Code;
                json_req._user_id = _me._uid.ToString();
                json_req._op2 = list_gender[spinner_tpec.SelectedItemPosition]._Code;
                json_req._cc = _me._cc.ToString();
                json_req._option = 2;

                MyCommon_BLL dbcommon = new MyCommon_BLL();
                Android.App.ProgressDialog prodialog = dbcommon.Get_ProgressDialog(this, MyMessage_String.loading_report);
                prodialog.Show();

                // The web call runs off the UI thread so the progress dialog stays responsive;
                // every toast is posted back with RunOnUiThread.
                var t = new System.Threading.Thread(async () =>
                {
                    try
                    {
                        var r = new LT_WebService_Access();
                        json_res = r.Get_Farmer_Report(json_req);

                        if (json_res._res_status)
                        {
                            // Only a successful response reaches Show_Report, which gets the file
                            // bytes, the report name from MyStatic_Class and the chosen format
                            // code.
                            res_bo = dbcommon.Show_Report(json_res._File_Byte, MyStatic_Class._Report_Name, json_req._report_format, this);

                            // Yields once for a millisecond before the result check.
                            for (int i = 0; i < 1; i++)
                            {
                                await System.Threading.Tasks.Task.Delay(1);
                            }

                            // A failure to open the report is shown with the message Show_Report
                            // returned; success shows nothing further.
                            if (!res_bo._Result)
                            {
                                RunOnUiThread(() =>
                                {
                                    Toast.MakeText(this, res_bo._Message, ToastLength.Short).Show();
                                });
                            }
                        }
                        else
                        {
                            RunOnUiThread(() =>
                            {
                                Toast.MakeText(this, json_res._res_message, ToastLength.Short).Show();
                            });
                        }
                    }
                    catch (Exception ex)
                    {
                        RunOnUiThread(() =>
                        {
                            Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                        });
                    }

                    // Reached after success, after a service failure and after a caught exception,
                    // so the dialog closes on every path of the inner try.
                    prodialog.Dismiss();
                });
                t.Start();
            }
            catch { }
        }
    }
}
