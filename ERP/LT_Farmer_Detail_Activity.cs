/*
 * Shows one farmer's details and a marker at the farmer's location on a Google map. OnCreate reads
 * the farmer as JSON from the "LT_Farmer_BO" intent extra and fills the text fields. It then
 * builds a new map fragment and subscribes to MapReady. The map arrives through OnMapReady, which
 * stores it in _myMap and raises MapReady. The first MapReady seen while Isloading is true draws
 * the marker and centres the camera. A button hides or shows the top panel so the map can take the
 * whole screen.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Locations;
using Android.Provider;

using Android.Gms.Common;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;

using Newtonsoft.Json;


using Android.Graphics;

namespace ERP
{
    [Activity(Label = ""
        , ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation)]
    public class LT_Farmer_Detail_Activity : Android.App.Activity, IOnMapReadyCallback
    {
        /// <summary>
        /// Found in FindViews, then replaced in CreateMapFragment by a newly built fragment, so
        /// later GetMapAsync calls go to the fragment placed in the mapView container.
        /// </summary>
        MapFragment mapFragment;
        GoogleMap _myMap;
        LatLng _loc_farmer;
        private bool IsInitial = true;
        /// <summary>
        /// Tracks whether layout_top is shown; the full-screen button flips it.
        /// </summary>
        private bool IsVisible = true;
        /// <summary>
        /// True until the first MapReady has drawn the marker; UpdateMapView itself requests the
        /// map again, and MapReady events that find this flag false do nothing.
        /// </summary>
        private bool Isloading = true;

        private LinearLayout layout_top;
        private Button btn_full_screen;

        /// <summary>
        /// Farmer shown by this screen, deserialised in OnCreate; its _lat and _lng strings give
        /// the map position.
        /// </summary>
        BO.LT_Farmer_BO _cbo;

        TextView tv_Farmer_name, tv_Farmer_address, tv_Farmer_email, tv_Farmer_Mobile;
        TextView tv_region;
        TextView tv_tpec_type;
        TextView tv_tpec_number;
        TextView tv_training_date;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.TP_23_Farmer_Info_Detail);
            // The search screen sets this extra to the JSON of the tapped farmer. The steps must
            // run in this order: FindViews before the fields are filled, and the fragment must
            // exist before Map_Initialization asks it for the map.
            _cbo = JsonConvert.DeserializeObject<BO.LT_Farmer_BO>(Intent.GetStringExtra("LT_Farmer_BO"));
            FindViews();
            HandleEvents();
            Initial_View();
            CreateMapFragment();
            Map_Initialization();
        }

        private void FindViews()
        {
            // A failure while finding views is swallowed, leaving the fields after the failing
            // lookup null for the later steps.
            try
            {
                tv_Farmer_name = FindViewById<TextView>(Resource.Id.tv_Farmer_name);
                tv_Farmer_address = FindViewById<TextView>(Resource.Id.tv_Farmer_address);
                tv_Farmer_email = FindViewById<TextView>(Resource.Id.tv_Farmer_email);
                tv_Farmer_Mobile = FindViewById<TextView>(Resource.Id.tv_Farmer_Mobile);
                tv_region = FindViewById<TextView>(Resource.Id.tv_region);
                tv_tpec_type = FindViewById<TextView>(Resource.Id.tv_tpec_type);
                tv_tpec_number = FindViewById<TextView>(Resource.Id.tv_tpec_number);
                tv_training_date = FindViewById<TextView>(Resource.Id.tv_training_date);

                layout_top = FindViewById<LinearLayout>(Resource.Id.linearLayoutTop);
                mapFragment = FragmentManager.FindFragmentById<MapFragment>(Resource.Id.mapView);

                btn_full_screen = FindViewById<Button>(Resource.Id.btnFullScreenMap);
                btn_full_screen.SetBackgroundResource(Resource.Drawable.fullscreen_off);

                RelativeLayout relativeLayout_MainView = FindViewById<RelativeLayout>(Resource.Id.relativeLayout_MainView);
                relativeLayout_MainView.RequestFocus();
            }
            catch (Exception ex)
            {

            }
        }

        private void HandleEvents()
        {
            btn_full_screen.Click += Btn_full_screen_Click;
        }

        private void Initial_View()
        {
            try
            {
                Populate_Farmer_Info();

                IsInitial = false;
            }
            catch (Exception ex)
            {

            }
        }

        private void Btn_full_screen_Click(object sender, EventArgs e)
        {
            // Toggles the top details panel between Visible and Gone; Gone also frees the panel's
            // space for the map, unlike Invisible.
            if (IsVisible == true)
            {
                IsVisible = false;
                layout_top.Visibility = ViewStates.Gone;
            }
            else
            {
                IsVisible = true;
                layout_top.Visibility = ViewStates.Visible;
            }
        }

        private void Populate_Farmer_Info()
        {
            // Concatenating a null field yields just the label, e.g. "Email : ", since adding null
            // to a string adds nothing.
            tv_Farmer_name.Text = "Name : " + _cbo._fnm;
            tv_Farmer_address.Text = "Address : " + _cbo._fad;
            tv_Farmer_email.Text = "Email : " + _cbo._fem;
            tv_Farmer_Mobile.Text = "Mobile : " + _cbo._fmo;

            tv_region.Text = "Region : " + _cbo._lnm;
            tv_tpec_type.Text = "TPEC Type : " + _cbo._tnm;
            tv_tpec_number.Text = "TPEC Number : " + _cbo._tnum;
            tv_training_date.Text = "Training Date : " + _cbo._train;

        }

        private void MapTypeUpdate()
        {
            // Switches to hybrid imagery and asks for the map again, which raises MapReady through
            // OnMapReady; if _myMap is not yet set, the exception is swallowed and nothing
            // changes.
            try
            {
                _myMap.MapType = GoogleMap.MapTypeHybrid;

                mapFragment.GetMapAsync(this);
            }
            catch (Exception ex)
            {

            }
        }

        #region[Map Related Activity]
        private void CreateMapFragment()
        {
            try
            {
                // _myMap is still null when OnCreate calls this, so a fresh fragment with zoom
                // controls, compass and toolbar replaces whatever sits in the mapView container,
                // tagged "map".
                if (_myMap == null)
                {
                    GoogleMapOptions mapOptions = new GoogleMapOptions()
                        .InvokeMapType(GoogleMap.MapTypeNormal)
                        .InvokeZoomControlsEnabled(true)
                        .InvokeCompassEnabled(true)
                        .InvokeMapToolbarEnabled(true);

                    mapFragment = MapFragment.NewInstance(mapOptions);
                    mapFragment.GetMapAsync(this);

                    Android.App.FragmentTransaction fragTx = this.FragmentManager.BeginTransaction();
                    fragTx.Replace(Resource.Id.mapView, mapFragment, "map");
                    fragTx.Commit();
                }

            }
            catch (Exception ex)
            {

            }
        }

        private void Map_Initialization()
        {
            try
            {
                // UpdateMapView is called without awaiting; it contains no await, so it runs to
                // completion before Isloading is cleared.
                MapReady += (object sender, EventArgs args) =>
                {
                    if (Isloading)
                    {
                        UpdateMapView();
                        Isloading = false;
                    }
                };
                // Another map request; each answer goes through OnMapReady and raises MapReady
                // again.
                mapFragment.GetMapAsync(this);
            }
            catch (Exception ex)
            {

            }
        }

        async private Task UpdateMapView()
        {
            try
            {
                // Coordinates are parsed with the invariant culture, so "23.81" reads as 23.81
                // whatever the device locale; a missing or malformed value throws, and the catch
                // leaves the map unchanged.
                LatLng loc = new LatLng(double.Parse(_cbo._lat, System.Globalization.CultureInfo.InvariantCulture),
                    double.Parse(_cbo._lng, System.Globalization.CultureInfo.InvariantCulture));

                if (_myMap != null)
                {
                    _myMap.Clear();

                    MarkerOptions opt1 = new MarkerOptions();
                    opt1.SetPosition(loc);
                    opt1.SetTitle(_cbo._fnm);
                    opt1.SetIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.pin32));
                    _myMap.AddMarker(opt1);
                }

                // Fixed zoom level 14; the camera jumps to the farmer and then animates to the
                // same target.
                int _zoom = 14;
                CameraUpdate camera = CameraUpdateFactory.NewLatLngZoom(loc, _zoom);
                _myMap.MoveCamera(camera);
                _myMap.AnimateCamera(camera);

                mapFragment.GetMapAsync(this);
            }
            catch (Exception ex)
            {

            }

        }


        /// <summary>
        /// The map fragment calls this for each GetMapAsync request; it keeps the latest map
        /// instance and lets MapReady subscribers act on it.
        /// </summary>
        public void OnMapReady(GoogleMap googleMap)
        {
            try
            {
                _myMap = googleMap;
                MapReady?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {

            }
        }

        public event EventHandler MapReady;
        #endregion
    }
}
