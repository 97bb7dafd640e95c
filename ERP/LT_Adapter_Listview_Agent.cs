/*
 * Shows each agent record from the supplied list as one row in an Android list view, with a fixed
 * label in front of each value. The list view asks Count how many rows there are and then calls
 * GetView for each visible row. GetView inflates the row layout only when no recycled view is
 * passed in, and then fills its text fields from the record at that position.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Java.Lang;
using System;
using System.Collections.Generic;

namespace ERP
{
    public class LT_Adapter_Listview_Agent : ArrayAdapter
    {
        Context c;
        List<BO.LT_Agent_BO> _lists;
        int resource;
        LayoutInflater inflater;
        int Option = 0;
        public event EventHandler ItemButtonClick;
        public LT_Adapter_Listview_Agent(Context context, int resource, List<BO.LT_Agent_BO> _lists, int Option)
               : base(context, resource, _lists)
        {
            this.c = context;
            this.resource = resource;
            this._lists = _lists;
            this.Option = Option;
        }

        /// <summary>
        /// The row id is simply the row index, so ids follow list order rather than any field of
        /// the record.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// The row count is read directly from the list given to the constructor.
        /// </summary>
        public override int Count
        {
            get { return _lists.Count; }
        }

        public override View GetView(int position, View _view, ViewGroup parent)
        {
            BO.LT_Agent_BO _agent = _lists[position];
            // The inflater is fetched on the first call and kept for every later row.
            if (inflater == null)
            {
                inflater = (LayoutInflater)c.GetSystemService(Context.LayoutInflaterService);
            }

            // Android passes a previously used row view when one can be recycled, and a new one is
            // inflated only when none is given. The child views are looked up by id on every call,
            // because no holder is cached here.
            if (_view == null)
            {
                _view = inflater.Inflate(resource, parent, false);
            }

            _view.FindViewById<TextView>(Resource.Id.tv_ref).Text = _agent._ref_no;
            // The serial is one-based: position 0 shows "SN-1" and position 9 shows "SN-10".
            _view.FindViewById<TextView>(Resource.Id.tv_serial).Text = "SN-" + (position + 1);


            _view.FindViewById<TextView>(Resource.Id.tv_report_date).Text = "Date : " + _agent._date;
            _view.FindViewById<TextView>(Resource.Id.tv_agent_name).Text = "Agent Name : " + _agent._agent_name;
            _view.FindViewById<TextView>(Resource.Id.tv_shop_name).Text = "Shop Name : " + _agent._shop_name;

            _view.FindViewById<TextView>(Resource.Id.tv_location).Text = "Location : " + _agent._lnm;

            _view.FindViewById<TextView>(Resource.Id.tv_contact1).Text = "Contact Number 1 : " + _agent._contact1;
            _view.FindViewById<TextView>(Resource.Id.tv_contact2).Text = "Contact Number 2 : " + _agent._contact2;

            _view.FindViewById<TextView>(Resource.Id.tv_entry_by).Text = "Created By : " + _agent._eby;

            return _view;

        }
    }
}
