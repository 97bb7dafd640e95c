using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Threading.Tasks;

namespace ERP
{
    /// <summary>
    /// The search screens that entries open with Edit, in the form of LT_Meeting_Search_Activity:
    /// the records entered in a date range ("fr_date".."to_date"), a search box that filters them,
    /// and a tapped row going back to the caller as JSON under the result key.
    /// </summary>
    public abstract class LT_Search_Activity : Activity, DatePickerDialog.IOnDateSetListener
    {
        #region Properties
        protected BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
        protected BO.LT_User_BO _user = new BO.LT_User_BO();
        protected int _option = 1;
        IList _list_all = new ArrayList();
        IList _list_current = new ArrayList();
        ListView lv_visit;
        TextView tv_fr_date, tv_to_date, tv_total;
        SearchView sv_customer;
        DatePickerFragment dialog;
        int Option;
        #endregion

        /// <summary>The records' name, as in "Total Agent : n".</summary>
        protected abstract string _title { get; }
        /// <summary>The result extra, e.g. "LT_Agent_BO"; null where a row is not picked.</summary>
        protected abstract string _result_key { get; }
        /// <summary>The records entered by eby from fr to to.</summary>
        protected abstract Task<IList> Get_List(string fr, string to, string eby);
        protected abstract BaseAdapter Get_Adapter(IList list);
        /// <summary>The text the search box matches.</summary>
        protected abstract string Search_Text(object item);

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.lt_meeting_search);
            _me = new DataBase().LT_User_Own_Info_Select();
            _option = Intent.GetIntExtra("option", 1);
            _user = JsonConvert.DeserializeObject<BO.LT_User_BO>(Intent.GetStringExtra("LT_User_BO") ?? "{}");

            FindViewById<TextView>(Resource.Id.textView_page_title).Text = _title + " INFO";
            tv_fr_date = FindViewById<TextView>(Resource.Id.tv_fr_date);
            tv_to_date = FindViewById<TextView>(Resource.Id.tv_to_date);
            tv_total = FindViewById<TextView>(Resource.Id.tv_total);
            sv_customer = FindViewById<SearchView>(Resource.Id.sv_customer);
            lv_visit = FindViewById<ListView>(Resource.Id.lv_visit);

            FindViewById<Button>(Resource.Id.btn_edit).Click += delegate { Populate_ListView(); };
            lv_visit.ItemClick += Lv_visit_ItemClick;
            sv_customer.QueryTextChange += (s, e) => Show_List(Filter(e.NewText));
            tv_fr_date.Click += delegate { ShowDatePickerDialog(tv_fr_date, 1); };
            tv_to_date.Click += delegate { ShowDatePickerDialog(tv_to_date, 2); };

            tv_fr_date.Text = Intent.GetStringExtra("fr_date") ?? _me._login_date;
            tv_to_date.Text = Intent.GetStringExtra("to_date") ?? _me._login_date;
            Populate_ListView();
        }

        private void ShowDatePickerDialog(TextView tv_control, int local_option)
        {
            dialog = new DatePickerFragment(this, tv_control.Text == "" ? DateTime.Now : Convert.ToDateTime(tv_control.Text), this);
            Option = local_option;
            dialog.Show(FragmentManager, null);
        }

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            (Option == 1 ? tv_fr_date : tv_to_date).Text = new DateTime(year, monthOfYear + 1, dayOfMonth).ToString("yyyy-MM-dd");
        }

        private void Lv_visit_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            if (_result_key == null)
            {
                return;
            }
            Intent intent = new Intent();
            intent.PutExtra(_result_key, JsonConvert.SerializeObject(_list_current[e.Position]));
            SetResult(Result.Ok, intent);
            Finish();
        }

        /// <summary>
        /// Matches the query case-insensitively in the record's search text; an empty query gives
        /// the whole list.
        /// </summary>
        private IList Filter(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return _list_all;
            }
            IList filtered = (IList)Activator.CreateInstance(_list_all.GetType());
            foreach (object item in _list_all)
            {
                if (Search_Text(item).ToLower().Contains(text.ToLower()))
                {
                    filtered.Add(item);
                }
            }
            return filtered;
        }

        private void Show_List(IList list)
        {
            _list_current = list;
            lv_visit.Adapter = Get_Adapter(_list_current);
            tv_total.Text = "Total " + _title + " : " + _list_current.Count;
        }

        private async void Populate_ListView()
        {
            if (DateTime.Parse(tv_fr_date.Text).Subtract(DateTime.Parse(tv_to_date.Text)).Days > 0)
            {
                new MyMessageForm().Information_Message(this, "To date cannot less than from date. Please enter valid date.");
                return;
            }
            ProgressDialog progress = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
            progress.Show();
            try
            {
                // Option 1 loads the records entered by the user passed in; any other value one's own.
                _list_all = await Get_List(tv_fr_date.Text, tv_to_date.Text, _option == 1 ? _user._id : _me._uid);
                sv_customer.SetQuery("", false);
                Show_List(_list_all);
                if (_list_all.Count == 0)
                {
                    Toast.MakeText(this, "No Record Found.", ToastLength.Long).Show();
                }
            }
            catch (Exception)
            {
            }
            progress.Dismiss();
        }
    }
}
