using Android.App;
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
    /// A map with two markers: the customer at "clat"/"clng", titled with the "LT_User_BO" _nm,
    /// and the place of the visit at "vlat"/"vlng".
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

        #region Map
        public void OnMapReady(GoogleMap googleMap)
        {
            _myMap = googleMap;
            LatLng customer = Position("clat", "clng");
            LatLng visit = Position("vlat", "vlng");
            if (customer != null)
            {
                _myMap.AddMarker(new MarkerOptions().SetPosition(customer).SetTitle(_user._nm));
            }
            if (visit != null)
            {
                _myMap.AddMarker(new MarkerOptions().SetPosition(visit).SetTitle("Visit").SetIcon(BitmapDescriptorFactory.DefaultMarker(BitmapDescriptorFactory.HueAzure)));
            }
            LatLng centre = visit ?? customer;
            if (centre != null)
            {
                _myMap.MoveCamera(CameraUpdateFactory.NewLatLngZoom(centre, 15));
            }
        }

        /// <summary>The position in the two extras, or null when either is missing or not a number.</summary>
        LatLng Position(string lat, string lng)
        {
            try
            {
                return new LatLng(double.Parse(Intent.GetStringExtra(lat), CultureInfo.InvariantCulture), double.Parse(Intent.GetStringExtra(lng), CultureInfo.InvariantCulture));
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion
    }
}
