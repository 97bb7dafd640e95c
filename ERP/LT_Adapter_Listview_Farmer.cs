/*
 * Binds a list of farmer records to the rows of a list view, with one inflated layout per row.
 * GetView inflates a row only when it has none to reuse. It caches the row's text views in a
 * holder kept as a keyed tag, then fills each labelled field from the record at that position.
 * Count and item ids come straight from the list given to the constructor, so the rows follow that
 * list's current contents.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using static Android.Provider.ContactsContract;

namespace ERP
{
    public class LT_Adapter_Listview_Farmer : ArrayAdapter
    {
        public event EventHandler ItemButtonClick;
        private Context _context;
        private List<BO.LT_Farmer_BO> _lists;
        private int resource;
        private LayoutInflater inflater;
        int Option;

        public LT_Adapter_Listview_Farmer(Context context, int resource, List<BO.LT_Farmer_BO> _lists, int Option) : base(context, resource, _lists)
        {
            _context = context;
            this.resource = resource;
            this._lists = _lists;
            this.Option = Option;
        }

        /// <summary>
        /// Item ids are just row positions, so an id names a row only while the list keeps its
        /// order.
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
            ViewHolder _holder = null;
            // The inflater is fetched from the context on the first bind and kept for every later
            // row.
            if (inflater == null)
            {
                inflater = (LayoutInflater)_context.GetSystemService(Context.LayoutInflaterService);
            }
            // A null view means there is no recycled row, so one is inflated and its ten text
            // views are looked up once; a recycled row brings back its holder through the tag.
            if (_view == null)
            {
                _view = inflater.Inflate(resource, parent, false);
                _holder = new ViewHolder
                {
                    _fid = _view.FindViewById<TextView>(Resource.Id.tv_farmer_id),
                    _serial = _view.FindViewById<TextView>(Resource.Id.tv_serial),
                    _name = _view.FindViewById<TextView>(Resource.Id.tv_farm_name),
                    _address = _view.FindViewById<TextView>(Resource.Id.tv_farm_address),
                    _email = _view.FindViewById<TextView>(Resource.Id.tv_farm_email),
                    _mobile = _view.FindViewById<TextView>(Resource.Id.tv_fa_mobile),
                    tv_gender = _view.FindViewById<TextView>(Resource.Id.tv_gender),
                    tv_occupation = _view.FindViewById<TextView>(Resource.Id.tv_occupation),
                    _location = _view.FindViewById<TextView>(Resource.Id.tv_location),
                    tv_training = _view.FindViewById<TextView>(Resource.Id.tv_training),
                };

                // The holder is stored under the list resource id, and the GetTag call below must
                // use that same key or it would get a null holder.
                _view.SetTag(Resource.Id.list, _holder);
            }
            _holder = (ViewHolder)_view.GetTag(Resource.Id.list);
            BO.LT_Farmer_BO fr = _lists[position];

            _holder._fid.Text = fr._fid;
            // Serial numbers start at one: position 0 shows "SN-1" and position 4 shows "SN-5".
            _holder._serial.Text = "SN-" + (position + 1).ToString();
            _holder._name.Text = "Farmer : " + fr._fnm + " | " + fr._fid;
            _holder._address.Text = "Address : " + fr._fad;
            _holder._email.Text = "Email : " + fr._fem;
            _holder._mobile.Text = "Mobile : " + fr._fmo;
            _holder.tv_gender.Text = "Gender : " + fr._gen_nm;
            _holder.tv_occupation.Text = "Occupation : " + fr._occup;
            _holder.tv_training.Text = "Training : " + fr._train;
            _holder._location.Text = "Location : " + fr._lnm;

            return _view;
        }

        /// <summary>
        /// Holds the row's text views so a recycled row is not searched again, and derives from
        /// Java.Lang.Object because a view tag must be a Java object.
        /// </summary>
        class ViewHolder : Java.Lang.Object
        {
            public TextView _fid, _serial, _name, _address, _email, _mobile, tv_gender, tv_occupation, _location, tv_training;
        }

    }
}
