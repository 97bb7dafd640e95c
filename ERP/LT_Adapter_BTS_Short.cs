/*
 * Binds a list of towers to a ListView. Each row view is inflated once from the given layout and
 * then reused by Android. On every call, the row's five text views are overwritten with labelled
 * fields of the tower at that position.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;

namespace ERP
{
    /// <summary>
    /// Adapter for towers, one short row per tower: id, district, thana, type and status.
    /// </summary>
    public class LT_Adapter_BTS_Short : ArrayAdapter
    {
        Context c;
        List<BO.BTS_Basic_BO> _lists;
        int resource;
        LayoutInflater inflater;
        int Option;

        public LT_Adapter_BTS_Short(Context context, int resource, List<BO.BTS_Basic_BO> _lists, int Option) : base(context, resource, _lists)
        {
            c = context;
            this.resource = resource;
            this._lists = _lists;
            this.Option = Option;
        }

        /// <summary>
        /// The row id is simply the position, so ids shift whenever the list changes.
        /// </summary>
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
            BO.BTS_Basic_BO lst = _lists[position];
            // The inflater is fetched from the context on the first row and kept for every later
            // row.
            if (inflater == null)
            {
                inflater = (LayoutInflater)c.GetSystemService(Context.LayoutInflaterService);
            }
            // Android passes back a recycled row when one is free, and only a missing row is
            // inflated. All five fields are rewritten below, so nothing from the row's earlier
            // tower stays on screen.
            if (_view == null)
            {
                _view = inflater.Inflate(resource, parent, false);
            }

            _view.FindViewById<TextView>(Resource.Id.tv_bts_id).Text = "Tower ID : " + lst._bid;
            _view.FindViewById<TextView>(Resource.Id.tv_district).Text = "District : " + lst._ds;
            _view.FindViewById<TextView>(Resource.Id.tv_thana).Text = "Thana : " + lst._th;
            _view.FindViewById<TextView>(Resource.Id.tv_type).Text = "Type : " + lst._type;
            _view.FindViewById<TextView>(Resource.Id.tv_status).Text = "Status : " + lst._st_txt;

            return _view;
        }
    }
}
