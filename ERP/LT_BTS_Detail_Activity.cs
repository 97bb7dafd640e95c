/*
 * Shows one tower record, passed in as JSON, as labelled text and as a marker on a map. OnCreate
 * deserializes the record, looks up views, wires the two buttons and fills the text. It then
 * creates a hybrid map fragment and subscribes to MapReady. OnMapReady stores the map and raises
 * MapReady, and the handler places the marker and zooms in once, guarded by Isloading, because
 * UpdateMapView itself asks for the map again. The full-screen button toggles the top info layout,
 * and the map-change button rebuilds the map fragment with the other map type.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Widget;
using Android.Views;
using ERP;

namespace ERP
{
    /// <summary>
    /// The activity handles screen size and orientation changes itself, so rotating does not
    /// recreate it, and the map, Isloading and option keep their state.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class LT_BTS_Detail_Activity : Activity, IOnMapReadyCallback
    {

        #region[Variable Declaration]

        ///For Map
        MapFragment mapFragment;
        /// <summary>
        /// Null until the first OnMapReady. Each later callback replaces it, including callbacks
        /// from a rebuilt fragment.
        /// </summary>
        GoogleMap _myMap;
        /// <summary>
        /// Tower position, built in UpdateMapView from the record's text coordinates.
        /// </summary>
        LatLng _loc_bts;

        ///for view
        LinearLayout layout_top;
        Button btn_full_screen, btn_map_change;
        /// <summary>
        /// IsVisible mirrors layout_top's visibility for the full-screen toggle. Isloading lets the
        /// MapReady handler place the marker only on its first run.
        /// </summary>
        bool IsInitial = true, IsVisible = true, Isloading = true;
        /// <summary>
        /// Map type state for the change button: 2 makes the next click build a normal map, and any
        /// other value builds a hybrid one.
        /// </summary>
        int option = 1;
        /// <summary>
        /// The record shown on this screen; every label and the map position come from it.
        /// </summary>
        BO.BTS_Basic_BO _cbo;
        TextView tv_bts_id, tv_dist, tv_thana, tv_type, tv_om_office, tv_inc_name, tv_inc_mobile, tv_address;



        #endregion

        #region[Create and FindView]

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.LT_BTS_Detail);

            // The record arrives as a JSON string under the "BTS_BO" extra, and everything after
            // this line reads _cbo.
            _cbo = Newtonsoft.Json.JsonConvert.DeserializeObject<BO.BTS_Basic_BO>(Intent.GetStringExtra("BTS_BO"));

            FindViews();
            HandleEvents();
            // Must run after FindViews, because Populate_BTS_Info writes straight into the
            // text views that FindViews looks up.
            Initial_View();

            //Map
            CreateMapFragment();
            // Runs after CreateMapFragment, so the GetMapAsync it calls targets the fragment just
            // added.
            Map_Initialization();

        }
        private void FindViews()
        {
            // Lookups run in order inside one try, so a failure leaves that field and every later
            // one null.
            try
            {
                tv_bts_id = FindViewById<TextView>(Resource.Id.tv_bts_id);
                tv_dist = FindViewById<TextView>(Resource.Id.tv_dist);
                tv_thana = FindViewById<TextView>(Resource.Id.tv_thana);
                tv_type = FindViewById<TextView>(Resource.Id.tv_type);
                tv_om_office = FindViewById<TextView>(Resource.Id.tv_om_office);
                tv_inc_name = FindViewById<TextView>(Resource.Id.tv_inc_name);
                tv_inc_mobile = FindViewById<TextView>(Resource.Id.tv_inc_mobile);
                tv_address = FindViewById<TextView>(Resource.Id.tv_address);
                layout_top = FindViewById<LinearLayout>(Resource.Id.layout_top);
                mapFragment = FragmentManager.FindFragmentById<MapFragment>(Resource.Id.mapFragment);
                btn_full_screen = FindViewById<Button>(Resource.Id.btn_full_screen);
                btn_full_screen.SetBackgroundResource(Resource.Drawable.Full_Screen_Button);
                btn_map_change = FindViewById<Button>(Resource.Id.btn_map_change);
                btn_map_change.SetBackgroundResource(Resource.Drawable.Change_Map_Button);
                // Hidden from the start; nothing in this class makes it visible again.
                btn_map_change.Visibility = ViewStates.Gone;
                RelativeLayout rl_parent = FindViewById<RelativeLayout>(Resource.Id.rl_device_Map_list);
                rl_parent.RequestFocus();
            }
            catch (Exception) { }
        }


        /// <summary>
        /// There is no try here, so a button that FindViews failed to find throws a
        /// NullReferenceException out of OnCreate.
        /// </summary>
        private void HandleEvents()
        {
            btn_full_screen.Click += Btn_full_screen_Click;
            btn_map_change.Click += Btn_map_change_Click;
        }
        private void Initial_View()
        {
            try
            {
                Populate_BTS_Info();
                // Cleared only when Populate_BTS_Info finished without throwing.
                IsInitial = false;
            }
            catch (Exception) { }
        }

        ///Buttons events
        ///
        private void Btn_map_change_Click(object sender, EventArgs e)
        {
            try
            {
                if (option == 2)
                {
                    GoogleMapOptions o = new GoogleMapOptions().InvokeMapType(GoogleMap.MapTypeNormal)
                  .InvokeZoomControlsEnabled(true)
                  .InvokeCompassEnabled(true)
                  .InvokeMapToolbarEnabled(true);
                    // Each click adds a new fragment to the mapFragment container under the tag
                    // "map". Its callback reaches OnMapReady, which swaps _myMap to the new map
                    // and raises MapReady. The handler does nothing more once Isloading is false.
                    mapFragment = MapFragment.NewInstance(o);
                    mapFragment.GetMapAsync(this);
                    var fragmentTx = FragmentManager.BeginTransaction();
                    fragmentTx.Add(Resource.Id.mapFragment, mapFragment, "map");
                    fragmentTx.Commit();
                    option = 1;
                }
                else
                {
                    GoogleMapOptions o = new GoogleMapOptions().InvokeMapType(GoogleMap.MapTypeHybrid)
                   .InvokeZoomControlsEnabled(true)
                   .InvokeCompassEnabled(true)
                   .InvokeMapToolbarEnabled(true);
                    // Same steps as the other branch, but with a hybrid map, and option becomes 2.
                    mapFragment = MapFragment.NewInstance(o);
                    mapFragment.GetMapAsync(this);
                    var fragmentTx = FragmentManager.BeginTransaction();
                    fragmentTx.Add(Resource.Id.mapFragment, mapFragment, "map");
                    fragmentTx.Commit();
                    option = 2;

                }
            }
            catch (Exception) { }
        }
        private void Btn_full_screen_Click(object sender, EventArgs e)
        {
            // Each tap flips IsVisible and shows or hides layout_top to match.
            if (IsVisible)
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

        #endregion

        #region[BTS Information Populate]
        private void Populate_BTS_Info()
        {
            // String concatenation turns a null field into an empty one, so a missing value shows
            // only its label, as in "Thana : ".
            tv_bts_id.Text = "ID : " + _cbo._bid;
            tv_dist.Text = "District : " + _cbo._ds;
            tv_thana.Text = "Thana : " + _cbo._th;
            tv_type.Text = "Type : " + _cbo._type;
            tv_om_office.Text = "OM Office : " + _cbo._om;
            tv_inc_name.Text = "Incharge : " + _cbo._in;
            tv_inc_mobile.Text = "Mobile : " + _cbo._im;
            tv_address.Text = "Address : " + _cbo._ad;
        }
        #endregion

        #region [Google Map Process]
        ///
        ///Map Policy Update
        ///
        private void MapTypeUpdate()
        {
            try
            {
                // Needs a map already delivered by OnMapReady. While _myMap is still null, the
                // NullReferenceException is swallowed and nothing changes.
                _myMap.MapType = GoogleMap.MapTypeHybrid;
                mapFragment.GetMapAsync(this);
            }
            catch (Exception) { }
        }
        private void CreateMapFragment()
        {
            try
            {
                // When OnCreate runs, no OnMapReady has happened yet, so _myMap is null and the
                // first call always creates the fragment.
                if (_myMap == null)
                {
                    GoogleMapOptions o = new GoogleMapOptions().InvokeMapType(GoogleMap.MapTypeHybrid)
                  .InvokeZoomControlsEnabled(true)
                  .InvokeCompassEnabled(true)
                  .InvokeMapToolbarEnabled(true);
                    mapFragment = MapFragment.NewInstance(o);
                    mapFragment.GetMapAsync(this);

                    var fragmentTx = FragmentManager.BeginTransaction();
                    fragmentTx.Add(Resource.Id.mapFragment, mapFragment, "map");
                    fragmentTx.Commit();
                }
            }
            catch (Exception) { }
        }
        private void Map_Initialization()
        {
            try
            {
                // OnMapReady raises MapReady on every callback, so this handler runs once per
                // callback from any fragment.
                MapReady += (sender, args) =>
                {
           

                    // UpdateMapView asks for the map again, and each answer raises MapReady.
                    // Isloading limits marker placement to the first run.
                    if (Isloading)
                    {
                        // The returned Task is not awaited; any failure, such as a tower without
                        // a numeric position, is shown by the try inside UpdateMapView.
                        UpdateMapView();
                        Isloading = false;
                    }
                };
                mapFragment.GetMapAsync(this);
            }
            catch (Exception) { }

        }
        public event EventHandler MapReady;
        private async Task UpdateMapView()
        {
            try
            {
                // Parsed with the invariant culture, so "23.7461" gives 23.7461 even on a device
                // whose locale uses a comma as the decimal separator. A null or non-numeric
                // coordinate throws and lands in the catch below.
                _loc_bts = new LatLng(double.Parse(_cbo._lat, System.Globalization.CultureInfo.InvariantCulture), double.Parse(_cbo._lng, System.Globalization.CultureInfo.InvariantCulture));
                ////Add Marker
                //////////////Clear Map ///@
                if (_myMap != null)
                {
                    // Clear removes anything drawn before, so the map holds only this one tower
                    // marker, titled with the record's ID.
                    _myMap.Clear();
                    MarkerOptions marker = new MarkerOptions();
                    marker.SetPosition(_loc_bts);
                    marker.SetTitle(_cbo._bid);
                    marker.SetIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.Mobile_Tower));
                    _myMap.AddMarker(marker);
                }
                int _Zoom = 15;

                // Zoom level 15 around the tower. MoveCamera jumps there at once, and
                // AnimateCamera then runs to the same position.
                var cameraPosition = CameraUpdateFactory.NewLatLngZoom(_loc_bts, _Zoom);
                _myMap.MoveCamera(cameraPosition);
                _myMap.AnimateCamera(cameraPosition);
                mapFragment.GetMapAsync(this);
            }
            catch (Exception ex) { new MyMessageForm().Failure_Message(this, ex.Message); }

        }
        public void OnMapReady(GoogleMap googleMap)
        {
            try

            {
                _myMap = googleMap;
                // The null-conditional call lets a callback arrive with no subscriber without
                // throwing.
                MapReady?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception) { }
        }

        #endregion
    }
}
