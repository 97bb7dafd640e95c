/*
 * Binds the customers of the customer search screen to its ListView. Each row is inflated through
 * the activity's own inflater. Its three text views are rewritten on every call, including when
 * Android hands back a recycled row.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;

namespace ERP
{
    /// <summary>
    /// Adapter for the chosen customer: name, address and location.
    /// </summary>
    public class LT_Adapter_Listview_Customer_Short : ArrayAdapter
    {
        Activity c;
        List<BO.LT_Customer_View_BO> _lists;
        int resource;
        int Option;

        public LT_Adapter_Listview_Customer_Short(Activity context, int resource, List<BO.LT_Customer_View_BO> _lists, int Option) : base(context, resource, _lists)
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
            BO.LT_Customer_View_BO _customer = _lists[position];
            // A recycled row is kept as it is; only a missing row is inflated.
            if (_view == null)
            {
                _view = c.LayoutInflater.Inflate(resource, parent, false);
            }

            // The id and the name share one line, so id C01 with name N shows "C01 - N".
            _view.FindViewById<TextView>(Resource.Id.tv_customer_name).Text = _customer._cid + " - " + _customer._cnm;
            _view.FindViewById<TextView>(Resource.Id.tv_customer_address).Text = "Address : " + _customer._cad;
            _view.FindViewById<TextView>(Resource.Id.tv_customer_location).Text = "Location : " + _customer._lnm;

            return _view;
        }
    }
}
