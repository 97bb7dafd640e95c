/*
 * Fills one list view row for each meeting record in the list given to the constructor. A row is
 * inflated only when there is none to reuse. There is no holder, so on every bind each text view
 * is looked up again by id and then given a labelled value from the record. Count and item ids
 * follow the list directly.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using static Android.Provider.ContactsContract;

namespace ERP
{
    public class LT_Adapter_Listview_Meeting : ArrayAdapter
    {
        public event EventHandler ItemButtonClick;
        private Context c;
        private List<BO.LT_Meeting_BO> _lists;
        private int resource;
        private LayoutInflater inflater;
        int Option;

        public LT_Adapter_Listview_Meeting(Context context, int resource, List<BO.LT_Meeting_BO> _lists, int Option) : base(context, resource, _lists)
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
            // The record is read before any view work, so a position outside the list throws here,
            // before anything is inflated.
            BO.LT_Meeting_BO lst = _lists[position];
            if (inflater == null)
            {
                inflater = (LayoutInflater)c.GetSystemService(Context.LayoutInflaterService);
            }
            // A recycled row is kept as it is; every text view below is written again, so no text
            // from its earlier record stays.
            if (_view == null)
            {
                _view = inflater.Inflate(resource, parent, false);
            }

            _view.FindViewById<TextView>(Resource.Id.tv_ref_no).Text = lst._ref_no;
            // Serial numbers start at one: position 2 shows "SN-3".
            _view.FindViewById<TextView>(Resource.Id.tv_sn).Text =  "SN-" + (position + 1).ToString();
            _view.FindViewById<TextView>(Resource.Id.tv_date).Text = "Date : " + lst._date;
            // Male and female attendance come from two separate fields, _att and _att_female.
            _view.FindViewById<TextView>(Resource.Id.tv_att_men).Text = "Male : " + lst._att;
            _view.FindViewById<TextView>(Resource.Id.tv_att_women).Text = "Female : " + lst._att_female;
            _view.FindViewById<TextView>(Resource.Id.tv_location).Text = "Location : " + lst._lnm;
            _view.FindViewById<TextView>(Resource.Id.tv_ward).Text = "Ward : " + lst._ward;
            _view.FindViewById<TextView>(Resource.Id.tv_enter_by).Text = "Meeting By : " + lst._eby;

            return _view;
        }
    }
}
