/*
 * Lets the user pick a position on a map. The starting point arrives as the invariant-culture
 * strings "lat" and "lng". Each tap replaces the single marker and _position, and Save returns
 * _position in the same string form. The map arrives asynchronously, so _myMap is set and the tap
 * handler attached only in OnMapReady.
 */
using Android.App;
using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Widget;
using Newtonsoft.Json;
using System;
using System.Globalization;

namespace ERP
{
    /// <summary>
    /// Shows a marker at "lat"/"lng" titled with the "LT_User_BO" _nm; a tap on the map moves
    /// the marker, and Save returns the marker's position as "lat" and "lng".
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_Location_LatLng_On_Map_Activity : Activity, IOnMapReadyCallback
    {
        #region All Initialization
        BO.LT_User_BO _user = new BO.LT_User_BO();
        GoogleMap _myMap;
        /// <summary>
        /// Holds the value Save returns: the passed point at first, then the latest tap, so
        /// pressing Save before the map loads returns the start unchanged.
        /// </summary>
        LatLng _position;
        Button btn_save;
        #endregion

        #region OnCreate
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ActionBar.Hide();
            SetContentView(Resource.Layout.LT_Location_LatLng_On_Map_Layout);
            _user = JsonConvert.DeserializeObject<BO.LT_User_BO>(Intent.GetStringExtra("LT_User_BO"));
            // Parsed with the invariant culture, matching how Save writes the values; a missing or
            // non-numeric extra throws here.
            _position = new LatLng(double.Parse(Intent.GetStringExtra("lat"), CultureInfo.InvariantCulture), double.Parse(Intent.GetStringExtra("lng"), CultureInfo.InvariantCulture));
            FindViews();
            HandleEvents();
        }
        #endregion

        #region Uncluttering Codes
        void FindViews()
        {
            FindViewById<TextView>(Resource.Id.tv_title).Text = _user._nm;
            btn_save = FindViewById<Button>(Resource.Id.btn_save);
            MapFragment mapFragment = MapFragment.NewInstance(new GoogleMapOptions().InvokeMapType(GoogleMap.MapTypeNormal));
            FragmentManager.BeginTransaction().Add(Resource.Id.map_container, mapFragment, "map").Commit();
            // The fragment reports back to this activity through OnMapReady once the map is ready.
            mapFragment.GetMapAsync(this);
        }

        void HandleEvents()
        {
            btn_save.Click += Btn_save_Click;
        }

        public void OnMapReady(GoogleMap googleMap)
        {
            _myMap = googleMap;
            _myMap.MapClick += (s, e) => Set_Marker(e.Point);
            Set_Marker(_position);
        }

        void Set_Marker(LatLng position)
        {
            _position = position;
            // Clearing first keeps exactly one marker on the map.
            _myMap.Clear();
            _myMap.AddMarker(new MarkerOptions().SetPosition(position).SetTitle(_user._nm));
            // Recentres at zoom 15 on each new position.
            _myMap.MoveCamera(CameraUpdateFactory.NewLatLngZoom(position, 15));
        }
        #endregion

        #region Events
        private void Btn_save_Click(object sender, EventArgs e)
        {
            Intent data = new Intent();
            // The invariant culture always writes a dot as the decimal separator, so the caller
            // can parse the value back whatever the phone's locale.
            data.PutExtra("lat", _position.Latitude.ToString(CultureInfo.InvariantCulture));
            data.PutExtra("lng", _position.Longitude.ToString(CultureInfo.InvariantCulture));
            SetResult(Result.Ok, data);
            Finish();
        }
        #endregion
    }
}
