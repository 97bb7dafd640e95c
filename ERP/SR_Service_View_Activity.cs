/*
 * Lets the user pick a date range, a service status and an officer, then fetches matching service
 * requests from the web service and lists them. OnCreate finds the views, wires the handlers and
 * fills default dates and spinners in that order, since the later steps use the fields FindViews
 * sets. Both date fields share one picker flow: ShowDatePickerDialog records in Option which field
 * opened it, and OnDateSet writes the chosen date back through UpdateDisplay. Tapping a row opens
 * the detail screen with that row's item as JSON.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Newtonsoft.Json;

namespace ERP
{
    /// <summary>
    /// Handling orientation and screen size changes here keeps the activity from being recreated on
    /// rotation, so the loaded list and chosen filters stay in memory.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class SR_Service_View_Activity : Activity, Android.App.DatePickerDialog.IOnDateSetListener
    {
        Button btn_view;
        /// <summary>
        /// Replaced by each search and read by the row click handler; it is the same list the
        /// adapter shows, so a click position indexes it directly.
        /// </summary>
        List<BO.LT_Service_BO> _service_list = new List<BO.LT_Service_BO>();
        Adapter_Listview_Service_Request adapter_listview;
        SpinnerAdapterCommon adapter;
        Spinner spinner_service_status, spinner_officer;
        /// <summary>
        /// Kept so a spinner's selected position can be turned into the matching _Code when
        /// searching, which relies on each spinner listing items in the same order as these lists.
        /// </summary>
        List<BO.Master_BO> list_officer, list_service_status;
        ListView lv_service;
        TextView tv_total_items, tv_fr_date, tv_to_date;
        DatePickerFragment dialog;
        /// <summary>
        /// Records which date field the open picker belongs to, 1 for from and 2 for to; it is set
        /// before the dialog shows and read when a date is chosen.
        /// </summary>
        int Option;
        string _option = "";

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            ActionBar.Hide();
            SetContentView(Resource.Layout.SR_Service_View);

            FindViews();
            HandleEvents();
            Initial_View();
        }

        private void FindViews()
        {
            FindViewById<TextView>(Resource.Id.tv_header_title).Text = "SERVICE VIEW";
            new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.img_login_user));
            spinner_officer = FindViewById<Spinner>(Resource.Id.spinner_officer);
            spinner_service_status = FindViewById<Spinner>(Resource.Id.spinner_service_status);
            btn_view = FindViewById<Button>(Resource.Id.btn_get_location);
            lv_service = FindViewById<ListView>(Resource.Id.lv_service);
            tv_total_items = FindViewById<TextView>(Resource.Id.tv_total_items);
            tv_fr_date = FindViewById<TextView>(Resource.Id.tv_fr_date);
            tv_to_date = FindViewById<TextView>(Resource.Id.tv_to_date);

            // The total line stays hidden until the first search finishes.
            tv_total_items.Visibility = ViewStates.Gone;
            _option= Intent.GetStringExtra("option");
            FindViewById<RelativeLayout>(Resource.Id.relativelayout_header).RequestFocus();
        }

        private void HandleEvents()
        {
            btn_view.Click += Btn_view_Click;
            lv_service.ItemClick += Lv_service_ItemClick;
            tv_fr_date.Click += delegate { ShowDatePickerDialog(tv_fr_date, 1); };
            tv_to_date.Click += delegate { ShowDatePickerDialog(tv_to_date, 2); };
        }

        private void Initial_View()
        {
            try
            {
                // The default range runs from the first day of the login date's month to the login
                // date itself.
                tv_fr_date.Text = new MyCommon_BLL().Date_Get_First_Day_Of_Month(Convert.ToDateTime(MyStatic_Class._Login_Date));
                tv_to_date.Text = MyStatic_Class._Login_Date;
                new LT_Load_Spinner().LT_Load_Service_Status_With_All(this, spinner_service_status);
                list_service_status = MyStatic_Class._Service_Status_With_All;
                list_officer = MyStatic_Class._LT_User_With_All;
                new LT_Load_Spinner().LT_Load_Service_Officer(this, spinner_officer, list_officer);
            }
            catch (System.Exception ex) { new MyMessageForm().Failure_Message(this, ex.Message); }

        }

        private void ShowDatePickerDialog(TextView tv_control, int local_option)
        {
            // An empty field opens the picker at today; otherwise the shown text is parsed, and
            // Convert.ToDateTime throws if it is not a date.
            if (tv_control.Text == "")
            {
                dialog = new DatePickerFragment(this, DateTime.Now, this);
            }
            else
            {
                dialog = new DatePickerFragment(this, Convert.ToDateTime(tv_control.Text), this);
            }

            Option = local_option;
            dialog.Show(FragmentManager, null);
        }

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // The picker's month is zero-based, so monthOfYear 0 becomes month 1.
            DateTime selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);
            UpdateDisplay(selectedDate);
        }

        private void UpdateDisplay(DateTime selectedDate)
        {
            // Option values other than 1 or 2, such as the starting 0, write the date into both
            // fields.
            if (Option == 1)
                tv_fr_date.Text = selectedDate.ToString("yyyy-MM-dd");
            else if (Option == 2)
                tv_to_date.Text = selectedDate.ToString("yyyy-MM-dd");
            else
            {
                tv_fr_date.Text = selectedDate.ToString("yyyy-MM-dd");
                tv_to_date.Text = selectedDate.ToString("yyyy-MM-dd");
            }

        }

        /// <summary>
        /// Populate_ListView catches its own exceptions inside its try block.
        /// </summary>
        private async void Btn_view_Click(object sender, EventArgs eventArgs)
        {
            await Populate_ListView();
        }

        private void Lv_service_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            BO.LT_Service_BO _bo = _service_list[e.Position];
            // The detail screen receives the row with op set to the completed enum value's name,
            // carried along in the JSON.
            _bo.op = MyEnum.Service.completed.ToString();

            var nextScreen = new Intent(this, typeof(SR_Service_Request_Dtl_Activity));
            nextScreen.PutExtra("LT_Service_BO", Newtonsoft.Json.JsonConvert.SerializeObject(_bo));
            StartActivity(nextScreen);
        }

        private async System.Threading.Tasks.Task Populate_ListView()
        {
            try
            {
                BO.LT_Service_BO _bo = new BO.LT_Service_BO();
                // The request carries the filters: the user id, the date texts as shown, and the
                // _Code of the status and officer at each spinner's selected position.
                _bo.uid = MyStatic_Class._User_ID.ToString();
                _bo.fr = string.Format(tv_fr_date.Text.Trim(), "yyyy-MM-dd");
                _bo.to = string.Format(tv_to_date.Text.Trim(), "yyyy-MM-dd");
                _bo.s_status = list_service_status[spinner_service_status.SelectedItemPosition]._Code; ;
                _bo.s_by = list_officer[spinner_officer.SelectedItemPosition]._Code;
                _bo.op = "7";

                // A null result becomes an empty list, so the adapter is built either way and an
                // empty search shows the no-service message.
                _service_list = await new LT_WebService_Access().Get_Service_Info(_bo) ?? new List<BO.LT_Service_BO>();

                if (_service_list != null)
                {
                    adapter_listview = new Adapter_Listview_Service_Request(this, Resource.Layout.SR_Service_Row, _service_list, _bo.s_status);
                    lv_service.Adapter = adapter_listview;
                    if (_service_list.Count == 0)
                        tv_total_items.Text = "No Service found."; 
                    else
                        tv_total_items.Text = "Total Service(s) : " + lv_service.Count.ToString();
                }
                else
                {
                    tv_total_items.Text = "No Service found.";
                }

                tv_total_items.Visibility = ViewStates.Visible;
                lv_service.NestedScrollingEnabled = true;
            }
            catch (System.Exception ex) { new MyMessageForm().Failure_Message(this, ex.Message); }

        }

    }
}
