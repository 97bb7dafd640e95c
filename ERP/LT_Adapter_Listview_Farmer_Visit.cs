/*
 * Lists farmer visit records as rows, and turns taps on two images into navigation to other
 * screens. GetView inflates a row once and caches its child views in a ViewHolder stored on the
 * row as a tag. On each call it fills the texts and stores the row position on the detail and map
 * images. A tap reads that position back, takes the record from the shared list and starts an
 * activity. The detail screen receives the whole record as JSON, while the map screen receives a
 * user object built from the visit plus two coordinate pairs.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace ERP
{
    public class LT_Adapter_Listview_Farmer_Visit : ArrayAdapter
    {
        Context c;
        List<BO.LT_Farmer_Visit_BO> _lists;
        int resource;
        LayoutInflater inflater;
        /// <summary>
        /// Only the value 2 is checked in this class, and it hides the serial column.
        /// </summary>
        int Option = 0;
        public LT_Adapter_Listview_Farmer_Visit(Context context, int resource, List<BO.LT_Farmer_Visit_BO> _lists, int Option)
               : base(context, resource, _lists)
        {
            this.c = context;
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
            ViewHolder h = null;

            if (inflater == null)
            {
                inflater = (LayoutInflater)c.GetSystemService(Context.LayoutInflaterService);
            }

            // A new row is inflated only when Android passes no recycled view. Its child views are
            // looked up once here and kept in a holder, so later binds of the same row skip
            // FindViewById.
            if (_view == null)
            {
                _view = inflater.Inflate(resource, parent, false);

                h = new ViewHolder();

                h.tv_ref = _view.FindViewById<TextView>(Resource.Id.tv_ref);
                h.tv_serial = _view.FindViewById<TextView>(Resource.Id.tv_serial);

                h.tv_Farmer_name = _view.FindViewById<TextView>(Resource.Id.tv_Farmer_name);
                h.tv_Farmer_address = _view.FindViewById<TextView>(Resource.Id.tv_Farmer_address);

                h.tv_visit_date = _view.FindViewById<TextView>(Resource.Id.tv_visit_date);
                h.tv_visit_desc = _view.FindViewById<TextView>(Resource.Id.tv_visit_desc);
                h.tv_visit_fed = _view.FindViewById<TextView>(Resource.Id.tv_visit_fed);
                h.tv_distance = _view.FindViewById<TextView>(Resource.Id.tv_distance);
                h.tv_visit_by = _view.FindViewById<TextView>(Resource.Id.tv_visit_by);
                h.tv_Farmer_mobile = _view.FindViewById<TextView>(Resource.Id.tv_Farmer_mobile);
                h.tv_entry_time = _view.FindViewById<TextView>(Resource.Id.tv_entry_time);
                h.tv_feed_type = _view.FindViewById<TextView>(Resource.Id.tv_feed_type);

                h.img_map = _view.FindViewById<ImageView>(Resource.Id.img_map);
                h.img_detail = _view.FindViewById<ImageView>(Resource.Id.img_detail);                

                // The holder is stored under the tv_ref resource id because keyed tags must use an
                // application resource id as the key.
                _view.SetTag(Resource.Id.tv_ref, h);

            }

            // Reading the holder back here covers both a freshly inflated row and a recycled one.
            h = (ViewHolder)_view.GetTag(Resource.Id.tv_ref);

            BO.LT_Farmer_Visit_BO _visit = _lists[position];

            h.tv_ref.Text = _visit._ref;
            // The serial is one-based: position 4 shows "5".
            h.tv_serial.Text = (position + 1).ToString();

            h.tv_Farmer_name.Text = "Farmer : " + _visit._cnm;
            h.tv_Farmer_address.Text = "Address : " + _visit._cad;

            h.tv_visit_date.Text = "Date : " + _visit._vdt;
            h.tv_visit_desc.Text = "Purpose : " + _visit._purpose;
            h.tv_visit_fed.Text = "Feedback : " + _visit._fedback;
            h.tv_distance.Text = "Distance : " + _visit._dist;
            h.tv_visit_by.Text = "Visited By : " + _visit._eby;
            h.tv_Farmer_mobile.Text = "Mobile : " + _visit._cmo;
            h.tv_entry_time.Text = "Entry Time : " + _visit._endt;

            h.tv_feed_type.Text = "Feed Type : " + _visit._feed_type_nm;

            if(Option == 2)
            {
                h.tv_serial.Visibility = ViewStates.Gone;
            }

            // The row position is stored on the image's tag, so the single shared click handler
            // can tell which record was tapped.
            h.img_detail.Tag = position;
            // A recycled row is bound again many times while scrolling. Removing the handler
            // before adding it keeps exactly one subscription per image, so a tap starts one
            // activity rather than one per bind.
            h.img_detail.Click -= Img_detail_Clicked;
            h.img_detail.Click += Img_detail_Clicked;

            h.img_map.Tag = position;
            h.img_map.Click -= Img_map_Clicked;
            h.img_map.Click += Img_map_Clicked;

            return _view;

        }

        /// <summary>
        /// Sends the tapped record, serialized with Json.NET, to the visit screen with option 10.
        /// Any exception thrown while reading the list or starting the activity is caught and
        /// ignored.
        /// </summary>
        private void Img_detail_Clicked(object sender, EventArgs e)
        {
            int position = (int)(sender as ImageView).Tag;

            try
            {
                BO.LT_Farmer_Visit_BO _visit = new BO.LT_Farmer_Visit_BO();
                _visit = this._lists[position];

                Intent intent = new Intent(this.c, typeof(LT_Farmer_Visit_Activity));
                intent.PutExtra("LT_Farmer_Visit_BO", JsonConvert.SerializeObject(_visit));
                intent.PutExtra("option", 10);
                this.c.StartActivity(intent);
            }
            catch (System.Exception ex)
            {

            }
        }

        /// <summary>
        /// Opens the location view for the tapped visit. A user object carrying the farmer name and
        /// the visit's _uid is passed as JSON, along with _lat/_lng as clat/clng and _vlat/_vlng as
        /// vlat/vlng. Any exception is caught and ignored.
        /// </summary>
        private void Img_map_Clicked(object sender, EventArgs e)
        {
            int position = (int)(sender as ImageView).Tag;

            try
            {
                BO.LT_Farmer_Visit_BO _visit = new BO.LT_Farmer_Visit_BO();
                _visit = this._lists[position];

                BO.LT_User_BO user = new BO.LT_User_BO();
                user._nm = _visit._cnm;
                user._id = _visit._uid;

                Intent intent = new Intent(this.c, typeof(LT_Customer_Visit_Location_View_Activity));

                intent.PutExtra("LT_User_BO", JsonConvert.SerializeObject(user));
                intent.PutExtra("clat", _visit._lat);
                intent.PutExtra("clng", _visit._lng);
                intent.PutExtra("vlat", _visit._vlat);
                intent.PutExtra("vlng", _visit._vlng);

                this.c.StartActivity(intent);
            }
            catch(System.Exception ex)
            {

            }
        }

        /// <summary>
        /// Holds the looked-up child views of one row. It extends Java.Lang.Object so it can be
        /// attached to the row with SetTag.
        /// </summary>
        class ViewHolder : Java.Lang.Object
        {
            public TextView tv_ref;
            public TextView tv_serial;

            public TextView tv_Farmer_name;
            public TextView tv_Farmer_address;

            public TextView tv_visit_date;
            public TextView tv_visit_desc;
            public TextView tv_visit_fed;
            public TextView tv_distance;
            public TextView tv_visit_by;
            public TextView tv_Farmer_mobile;
            public TextView tv_entry_time;
            public TextView tv_feed_type;

            public ImageView img_map;
            public ImageView img_detail;
        }
    }
}
