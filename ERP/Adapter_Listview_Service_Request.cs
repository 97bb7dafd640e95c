/*
 * Binds lists of service requests and customer contact people into ListView rows. Each adapter
 * keeps the list it was built with. It reports that list's size as Count and each row's position
 * as its id. GetView inflates the row layout only when the ListView offers no view to reuse, then
 * writes every field of that position's item into labelled text views. The service adapter also
 * shows or hides its processing and completed sections from the item's status code. The contact
 * adapter numbers rows from one and can hide that number.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;

namespace ERP
{
    public class Adapter_Listview_Service_Request : ArrayAdapter
    {
        Context c;
        List<BO.LT_Service_BO> _lists;
        int resource;
        /// <summary>
        /// Fetched from the context on the first GetView call and reused for every later row.
        /// </summary>
        LayoutInflater inflater;
        string Option;

        public Adapter_Listview_Service_Request(Context context, int resource, List<BO.LT_Service_BO> _lists, string Option)
                : base(context, resource, _lists)
        {
            c = context;
            this.resource = resource;
            this._lists = _lists;
            this.Option = Option;
        }

        /// <summary>
        /// Ids are plain row positions, so an id changes whenever the list is replaced or
        /// reordered.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// Reads the list held by this adapter, so the ListView asks for exactly as many rows as
        /// _lists holds.
        /// </summary>
        public override int Count
        {
            get { return _lists.Count; }
        }

        public override View GetView(int position, View _view, ViewGroup parent)
        {
            var _bo = _lists[position];
            if (inflater == null)
                inflater = (LayoutInflater)c.GetSystemService(Context.LayoutInflaterService);

            // A null view means the ListView has none to recycle; otherwise an old row is
            // overwritten in place, so every text and visibility below is set again on each call.
            if (_view == null)
            {
                _view = inflater.Inflate(resource, parent, false);
            }

            _view.FindViewById<TextView>(Resource.Id.tv_service_row_ref).Text = "Ref. No. : " + _bo.rno;
            _view.FindViewById<TextView>(Resource.Id.tv_service_row_req_time).Text = "Request Time : " + _bo.r_time;
            _view.FindViewById<TextView>(Resource.Id.tv_service_row_status).Text = "Status : " + _bo.s_status;
            _view.FindViewById<TextView>(Resource.Id.tv_service_row_cname).Text = "Company : " + _bo.r_cname;
            _view.FindViewById<TextView>(Resource.Id.tv_service_row_req_by).Text = "Request By : " + _bo.r_by;
            _view.FindViewById<TextView>(Resource.Id.tv_service_row_desig).Text = "Designation : " + _bo.r_desig;
            _view.FindViewById<TextView>(Resource.Id.tv_service_row_req_mob).Text = "Contact Number : " + _bo.r_mob;
            _view.FindViewById<TextView>(Resource.Id.tv_service_row_pdt).Text = "Product : " + _bo.p_nm;
            _view.FindViewById<TextView>(Resource.Id.tv_service_row_req_desc).Text = "Problem : " + _bo.r_desc;
            _view.FindViewById<TextView>(Resource.Id.tv_service_row_s_by).Text = "Service Engineer : " + _bo.s_by;

            // Status code "1" hides the processing section, and any other code, including "3",
            // shows it with processing time and delay. Both branches set visibility because a
            // recycled row keeps the state of whatever item it showed before. For example, code
            // "2" shows processing only, "3" shows processing and completed, and "1" shows
            // neither.
            if (_bo.s_status_code != "1")
            {
                _view.FindViewById<LinearLayout>(Resource.Id.linearlayout_row_pro_by).Visibility = ViewStates.Visible;
                _view.FindViewById<TextView>(Resource.Id.tv_service_row_process_time).Text = "Processing Time : " + _bo.s_time;
                _view.FindViewById<TextView>(Resource.Id.tv_service_row_process_delay).Text = "Delay : " + _bo.s_pro_delay;
            }
            else
            {
                _view.FindViewById<LinearLayout>(Resource.Id.linearlayout_row_pro_by).Visibility = ViewStates.Gone;
            }

            // Only code 3 shows the completed section, with the completed time and delay.
            if (_bo.s_status_code == "3")
            {
                _view.FindViewById<LinearLayout>(Resource.Id.linearlayout_row_complete).Visibility = ViewStates.Visible;
                _view.FindViewById<TextView>(Resource.Id.tv_service_row_complete_time).Text = "Completed Time : " + _bo.s_com_time;
                _view.FindViewById<TextView>(Resource.Id.tv_service_row_complete_delay).Text = "Delay : " + _bo.s_com_delay;
            }
            else
            {
                _view.FindViewById<LinearLayout>(Resource.Id.linearlayout_row_complete).Visibility = ViewStates.Gone;
            }
            return _view;
        }
    }

    public class LT_Adapter_Listview_Customer_CP : ArrayAdapter
    {
        Context c;
        List<BO.LT_Customer_CP_BO> _lists;
        int resource;
        LayoutInflater inflater;
        int Option;

        public event EventHandler ItemButtonClick;

        public LT_Adapter_Listview_Customer_CP(Context context, int resource, List<BO.LT_Customer_CP_BO> _lists, int Option)
                : base(context, resource, _lists)
        {
            c = context;
            this.resource = resource;
            this._lists = _lists;
            this.Option = Option;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get { return _lists.Count; }
        }

        public override View GetView(int position, View _view, ViewGroup parent)
        {
            // The item is taken from this adapter's own list by position, so position must be
            // below Count.
            BO.LT_Customer_CP_BO _bo = _lists[position];
            if (inflater == null)
                inflater = (LayoutInflater)c.GetSystemService(Context.LayoutInflaterService);

            if (_view == null)
            {
                _view = inflater.Inflate(resource, parent, false);
            }

            _view.FindViewById<TextView>(Resource.Id.tv_lt_cust_cp_row_ref).Text = _bo._ref;
            // The serial number is position plus one, so the first row shows 1 and the tenth shows
            // 10.
            _view.FindViewById<TextView>(Resource.Id.tv_lt_cust_cp_row_slno).Text = (position + 1).ToString();
            _view.FindViewById<TextView>(Resource.Id.tv_lt_cust_cp_row_name).Text = "Name : " + _bo._pnm;
            _view.FindViewById<TextView>(Resource.Id.tv_lt_cust_cp_row_dept).Text = "Department : " + _bo._dep;
            _view.FindViewById<TextView>(Resource.Id.tv_lt_cust_cp_row_desg).Text = "Designation : " + _bo._pdg;
            _view.FindViewById<TextView>(Resource.Id.tv_lt_cust_cp_row_email).Text = "Email : " + _bo._pem;
            _view.FindViewById<TextView>(Resource.Id.tv_lt_cust_cp_row_mobil).Text = "Mobile : " + _bo._pmo;
            _view.FindViewById<TextView>(Resource.Id.tv_lt_cust_cp_row_add_by).Text = "Created By : " + _bo._eby;

            // Option 2 hides the serial number column for rows of this adapter.
            if (Option == 2)
                _view.FindViewById<TextView>(Resource.Id.tv_lt_cust_cp_row_slno).Visibility = ViewStates.Gone;

            return _view;
        }
    }
}
