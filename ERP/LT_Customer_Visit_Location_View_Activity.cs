using Android.App;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Widget;
using Newtonsoft.Json;
using System.Globalization;

namespace ERP
{
    /// <summary>
    /// A map with the customer's (farmer's) stored position, "clat"/"clng", titled with the
    /// "LT_User_BO" _nm, and the place of the visit, "vlat"/"vlng". A position that is not a
    /// number gets no marker.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_Customer_Visit_Location_View_Activity : Activity, IOnMapReadyCallback
    {
        #region All Initialization
        BO.LT_User_BO _user = new BO.LT_User_BO();
        GoogleMap _myMap;
        #endregion

        #region OnCreate
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ActionBar.Hide();
            SetContentView(Resource.Layout.LT_Customer_Visit_Location_View_Layout);
            _user = JsonConvert.DeserializeObject<BO.LT_User_BO>(Intent.GetStringExtra("LT_User_BO"));
            FindViewById<TextView>(Resource.Id.tv_title).Text = _user._nm;
            MapFragment mapFragment = MapFragment.NewInstance(new GoogleMapOptions().InvokeMapType(GoogleMap.MapTypeNormal));
            FragmentManager.BeginTransaction().Add(Resource.Id.map_container, mapFragment, "map").Commit();
            mapFragment.GetMapAsync(this);
        }
        #endregion

        #region Uncluttering Codes
        public void OnMapReady(GoogleMap googleMap)
        {
            _myMap = googleMap;
            Add_Marker(Intent.GetStringExtra("clat"), Intent.GetStringExtra("clng"), _user._nm);
            Add_Marker(Intent.GetStringExtra("vlat"), Intent.GetStringExtra("vlng"), "Visit");
        }

        /// <summary>
        /// The camera follows the last marker added, so it ends on the visit.
        /// </summary>
        void Add_Marker(string lat, string lng, string title)
        {
            if (double.TryParse(lat, NumberStyles.Float, CultureInfo.InvariantCulture, out double latitude)
                && double.TryParse(lng, NumberStyles.Float, CultureInfo.InvariantCulture, out double longitude))
            {
                LatLng position = new LatLng(latitude, longitude);
                _myMap.AddMarker(new MarkerOptions().SetPosition(position).SetTitle(title));
                _myMap.MoveCamera(CameraUpdateFactory.NewLatLngZoom(position, 15));
            }
        }
        #endregion
    }
}
