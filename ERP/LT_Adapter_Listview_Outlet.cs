/*
 * Shows outlet records in a list view, one row per record in the list given to the constructor.
 * Each bind inflates a row only when there is none to reuse, then looks up every text view by id.
 * It writes a labelled value into each: identity and contact fields first, then purchase figures
 * and source names for three bird types, and last the entering user and date together on one line.
 * Count and item ids follow the list directly.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using static Android.Provider.ContactsContract;

namespace ERP
{
    public class LT_Adapter_Listview_Outlet : ArrayAdapter
    {
        public event EventHandler ItemButtonClick;
        private Context c;
        private List<BO.LT_Outlet_BO> _lists;
        private int resource;
        private LayoutInflater inflater;
        int Option;

        public LT_Adapter_Listview_Outlet(Context context, int resource, List<BO.LT_Outlet_BO> _lists, int Option) : base(context, resource, _lists)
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
            // The record is fetched first, so a bad position fails before any view is touched.
            BO.LT_Outlet_BO lst = _lists[position];
            if (inflater == null)
            {
                inflater = (LayoutInflater)c.GetSystemService(Context.LayoutInflaterService);
            }
            // Recycled rows keep their layout; every field below is overwritten, so they show only
            // the current record.
            if (_view == null)
            {
                _view = inflater.Inflate(resource, parent, false);
            }

            // The outlet id is shown bare, with no label, unlike the fields that follow.
            _view.FindViewById<TextView>(Resource.Id.tv_outlet_id).Text = lst._out_id;
            _view.FindViewById<TextView>(Resource.Id.tv_name).Text = "Name : " + lst._out_nm;
            _view.FindViewById<TextView>(Resource.Id.tv_type_name).Text = "Type : " + lst._out_typenm;
            _view.FindViewById<TextView>(Resource.Id.tv_location).Text = "Location : " + lst._lnm;
            _view.FindViewById<TextView>(Resource.Id.tv_mobile).Text = "Mobile : " + lst._mob;
            _view.FindViewById<TextView>(Resource.Id.tv_email).Text = "Email : " + lst._email;

            // Each bird type has a pair of fields: the _dc_ value is shown as the average weekly
            // purchase and the _pr_ value as the purchase price, for SASSO, Broiler and Kienyeji
            // in that order.
            _view.FindViewById<TextView>(Resource.Id.tv_dc_sas).Text = "Avg Weekly Purchase - SASSO : " + lst._dc_sas;
            _view.FindViewById<TextView>(Resource.Id.tv_pr_sas).Text = "Purchase Price - SASSO : " + lst._pr_sas;

            _view.FindViewById<TextView>(Resource.Id.tv_dc_bro).Text = "Avg Weekly Purchase - Broiler : " + lst._dc_bro;
            _view.FindViewById<TextView>(Resource.Id.tv_pr_bro).Text = "Purchase Price - Broiler : " + lst._pr_bro;

            _view.FindViewById<TextView>(Resource.Id.tv_dc_ken).Text = "Avg Weekly Purchase - Kienyeji : " + lst._dc_ken;
            _view.FindViewById<TextView>(Resource.Id.tv_pr_ken).Text = "Purchase Price - Kienyeji : " + lst._pr_ken;

            // The source fields show names, the _nm members, one for each of the same three bird
            // types.
            _view.FindViewById<TextView>(Resource.Id.tv_source_sasso).Text = "Source Sasso : " + lst._source_sasso_nm;
            _view.FindViewById<TextView>(Resource.Id.tv_source_broiler).Text = "Source Broiler : " + lst._source_broiler_nm;
            _view.FindViewById<TextView>(Resource.Id.tv_source_kienyeji).Text = "Source Kienyji : " + lst._source_kienyeji_nm;

            // Two fields share one text view, joined by ", Date :" with no space after the colon.
            _view.FindViewById<TextView>(Resource.Id.tv_enter_by).Text = "Entry By : " + lst._unm + ", Date :" + lst._date;

            return _view;
        }
    }
}
