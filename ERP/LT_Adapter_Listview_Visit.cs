/*
 * Binds two kinds of visit record to list rows, and both adapters cache each row's views in a
 * holder kept as a keyed tag. The inside-visit adapter copies its record fields unlabelled into
 * the text views. The small-holder adapter labels its fields and hides two views. It also wires
 * two image buttons per row: each button's Tag holds its row position, and the click handlers read
 * that position back to find the record. They then start either a detail activity that gets the
 * record as JSON or a location activity that gets its coordinates.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using static Android.Provider.ContactsContract;

namespace ERP
{
    /// <summary>
    /// Binds LT_Visit_Inside_BO records; apart from the serial, the values are shown raw with no
    /// labels.
    /// </summary>
    public class LT_Adapter_Listview_Customer_Visit_Inside : ArrayAdapter
    {
        public event EventHandler ItemButtonClick;
        private Context c;
        private List<BO.LT_Visit_Inside_BO> _lists;
        private int resource;
        private LayoutInflater inflater;
        int Option;

        public LT_Adapter_Listview_Customer_Visit_Inside(Context context, int resource, List<BO.LT_Visit_Inside_BO> _lists, int Option) : base(context, resource, _lists)
        {
            c = context;
            this.resource = resource;
            this._lists = _lists;
            this.Option = Option;
        }

        /// <summary>
        /// Ids are row positions, so they change whenever the list is reordered.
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
            if (inflater == null)
            {
                inflater = (LayoutInflater)c.GetSystemService(Context.LayoutInflaterService);
            }
            // Only a new row gets a holder; its eleven text views are looked up once here.
            if (_view == null)
            {
                _view = inflater.Inflate(resource, parent, false);
                _holder = new ViewHolder
                {

                    tv_category = _view.FindViewById<TextView>(Resource.Id.tv_category),
                    tv_sn = _view.FindViewById<TextView>(Resource.Id.tv_sn),
                    tv_type = _view.FindViewById<TextView>(Resource.Id.tv_type_name),
                    tv_flock = _view.FindViewById<TextView>(Resource.Id.tv_flock),
                    tv_placement_size = _view.FindViewById<TextView>(Resource.Id.tv_placement_size),
                    tv_current_fs = _view.FindViewById<TextView>(Resource.Id.tv_current_fs),
                    tv_avg_days = _view.FindViewById<TextView>(Resource.Id.tv_avg_days),
                    tv_avg_weight = _view.FindViewById<TextView>(Resource.Id.tv_avg_weight),
                    tv_egg_coll = _view.FindViewById<TextView>(Resource.Id.tv_egg_coll),
                    tv_mortality_7 = _view.FindViewById<TextView>(Resource.Id.tv_mortality_7),
                    tv_total_mortality = _view.FindViewById<TextView>(Resource.Id.tv_total_mor)

                };

                // The tv_category id is used as the tag key, and GetTag below must use the same id
                // to get the holder back.
                _view.SetTag(Resource.Id.tv_category, _holder);
            }
            _holder = (ViewHolder)_view.GetTag(Resource.Id.tv_category);
            BO.LT_Visit_Inside_BO item = _lists[position];


            _holder.tv_category.Text = item._cat_name;
            // Serial numbers start at one: position 0 shows "SN-1".
            _holder.tv_sn.Text = "SN-" + (position + 1).ToString();
            _holder.tv_type.Text = item._type_name;
            _holder.tv_flock.Text = item._flock_name;
            _holder.tv_placement_size.Text = item._placement_size;
            _holder.tv_current_fs.Text = item._curr_fs;
            _holder.tv_avg_days.Text = item._avg_days;
            _holder.tv_avg_weight.Text = item._avg_wt;
            _holder.tv_egg_coll.Text = item._egg_coll;
            _holder.tv_mortality_7.Text = item._mor7;
            _holder.tv_total_mortality.Text = item._total_mor;

            return _view;
        }

        class ViewHolder : Java.Lang.Object
        {
            public TextView tv_category, tv_sn, tv_type, tv_flock, tv_placement_size, tv_current_fs, tv_avg_days, tv_avg_weight, tv_egg_coll, tv_mortality_7, tv_total_mortality;

        }

    }

    /// <summary>
    /// Binds LT_SHF_Visit_BO records. Its constructor's Option value controls the serial view, and
    /// the two image buttons in each row open per-record activities through the adapter's context.
    /// </summary>
    public class LT_Adapter_Listview_Customer_Visit_SHF : ArrayAdapter
    {
        private Context c;
        private List<BO.LT_SHF_Visit_BO> _lists;
        private int resource;
        private LayoutInflater inflater;
        int Option;

        public LT_Adapter_Listview_Customer_Visit_SHF(Context context, int resource, List<BO.LT_SHF_Visit_BO> _lists, int Option) : base(context, resource, _lists)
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
            ViewHolder _holder = null;
            if (inflater == null)
            {
                inflater = (LayoutInflater)c.GetSystemService(Context.LayoutInflaterService);
            }
            // A new row gets its holder with ten text views and two image views; recycled rows
            // reuse that holder.
            if (_view == null)
            {
                _view = inflater.Inflate(resource, parent, false);
                _holder = new ViewHolder
                {

                    tv_ref = _view.FindViewById<TextView>(Resource.Id.tv_ref_no),
                    tv_serial = _view.FindViewById<TextView>(Resource.Id.tv_serial),
                    tv_customer_name = _view.FindViewById<TextView>(Resource.Id.tv_customer_name),
                    tv_customer_address = _view.FindViewById<TextView>(Resource.Id.tv_customer_address),
                    tv_visit_date = _view.FindViewById<TextView>(Resource.Id.tv_visit_date),
                    tv_visit_desc = _view.FindViewById<TextView>(Resource.Id.tv_visit_desc),
                    tv_visit_fed = _view.FindViewById<TextView>(Resource.Id.tv_visit_fed),
                    tv_collection = _view.FindViewById<TextView>(Resource.Id.tv_collection),
                    tv_distance = _view.FindViewById<TextView>(Resource.Id.tv_distance),
                    tv_visit_by = _view.FindViewById<TextView>(Resource.Id.tv_visit_by),
                    img_map = _view.FindViewById<ImageView>(Resource.Id.img_map),
                    img_detail = _view.FindViewById<ImageView>(Resource.Id.img_detail)

                };

                // The tv_ref_no id is the tag key here, and GetTag below must use the same key.
                _view.SetTag(Resource.Id.tv_ref_no, _holder);
            }
            _holder = (ViewHolder)_view.GetTag(Resource.Id.tv_ref_no);
            BO.LT_SHF_Visit_BO visit = _lists[position];
            _holder.tv_ref.Text = visit._ref;
            // The serial has no prefix in this adapter: position 0 shows "1".
            _holder.tv_serial.Text = (position + 1).ToString();
            _holder.tv_customer_name.Text = "Customer : " + visit._cnm;
            
            _holder.tv_customer_address.Text = "Address : " + visit._cad;
            _holder.tv_visit_date.Text = "Date : " + visit._endt;
            // These two views are hidden on every bind, whatever the record holds.
            _holder.tv_visit_desc.Visibility = ViewStates.Gone;
            _holder.tv_visit_fed.Visibility = ViewStates.Gone;
            _holder.tv_distance.Text = "Distance : " + visit._dist;
            _holder.tv_visit_by.Text = "Visited By : " + visit._eby;

            // Only an Option of 2 hides the serial; the value is fixed at construction, so it
            // applies to every row this adapter binds.
            if(Option == 2)
            {
                _holder.tv_serial.Visibility = ViewStates.Gone;
            }

            // The Tag is set again on each bind, so a recycled button always refers to the record
            // of the row it now shows.
            _holder.img_detail.Tag = position;
            // Removing the handler before adding it keeps at most one subscription per button, so
            // a row that has been rebound many times still starts one activity per click.
            _holder.img_detail.Click -= img_detail_Clicked;
            _holder.img_detail.Click += img_detail_Clicked;

            _holder.img_map.Tag = position;
            _holder.img_map.Click -= img_map_Clicked;
            _holder.img_map.Click += img_map_Clicked;
            return _view;
        }
        /// <summary>
        /// Reads the row position from the clicked button's Tag and takes that record from the
        /// list. It serializes the record with Newtonsoft.Json into the "LT_Visit_BO" extra, adds
        /// "option" set to 10, and starts the small-holder visit activity.
        /// </summary>
        private void img_detail_Clicked(object sender, EventArgs e)
        {
            int pos = (int)(sender as ImageView).Tag;

            try
            {
                BO.LT_SHF_Visit_BO visit = new BO.LT_SHF_Visit_BO();
                visit = _lists[pos];

                Intent intent = new Intent(c, typeof(LT_Small_Holder_Farmer_Visit_Activity));
                intent.PutExtra("LT_Visit_BO", Newtonsoft.Json.JsonConvert.SerializeObject(visit));
                intent.PutExtra("option", 10);
                c.StartActivity(intent);
            }
            catch (Exception er)
            {

            }
        }
        /// <summary>
        /// Reads the row position from the button's Tag and builds a user object from the visit's
        /// _cnm and _uid, sent as JSON under "LT_User_BO". The visit's _lat and _lng go as "clat"
        /// and "clng", and _vlat and _vlng go as "vlat" and "vlng".
        /// </summary>
        private void img_map_Clicked(object sender, EventArgs e)
        {
            int pos = (int)(sender as ImageView).Tag;

            try
            {
                BO.LT_SHF_Visit_BO visit = new BO.LT_SHF_Visit_BO();
                visit = _lists[pos];

                BO.LT_User_BO user = new BO.LT_User_BO();
                user._nm = visit._cnm;
                user._id = visit._uid;

                Intent intent = new Intent(c, typeof(LT_Customer_Visit_Location_View_Activity));
                intent.PutExtra("LT_User_BO", Newtonsoft.Json.JsonConvert.SerializeObject(user));
                intent.PutExtra("clat", visit._lat);
                intent.PutExtra("clng", visit._lng);
                intent.PutExtra("vlat", visit._vlat);
                intent.PutExtra("vlng", visit._vlng);
                c.StartActivity(intent);
            }
            catch (Exception er)
            {

            }
        }

        /// <summary>
        /// Caches the row's text and image views; it derives from Java.Lang.Object so it can be
        /// stored as a view tag.
        /// </summary>
        class ViewHolder : Java.Lang.Object
        {
            public TextView tv_ref, tv_serial,tv_customer_name, tv_customer_address, tv_visit_date, tv_visit_desc, tv_visit_fed, tv_collection,tv_distance, tv_visit_by;
            public ImageView img_map, img_detail;
        }

    }
}
