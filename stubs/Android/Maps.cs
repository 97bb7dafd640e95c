// Stand-in for Google Play services maps (Android.Gms.Maps): the map keeps its markers, camera and map type,
// and the phone's `maptap` raises MapClick. Nothing is drawn.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;

namespace Android.Gms.Maps
{
    public interface IOnMapReadyCallback { void OnMapReady(GoogleMap googleMap); }

    public class GoogleMapOptions : Java.Lang.Object
    {
        internal int MapType = GoogleMap.MapTypeNormal;
        public GoogleMapOptions InvokeMapType(int mapType) { MapType = mapType; return this; }
        /// <summary>
        /// These options are ignored here, and only the map type reaches the fragment's map, while
        /// Android applies each setting.
        /// </summary>
        public GoogleMapOptions InvokeZoomControlsEnabled(bool enabled) => this;
        public GoogleMapOptions InvokeCompassEnabled(bool enabled) => this;
        public GoogleMapOptions InvokeMapToolbarEnabled(bool enabled) => this;
        public GoogleMapOptions InvokeRotateGesturesEnabled(bool enabled) => this;
    }

    public class UiSettings : Java.Lang.Object
    {
        public bool ZoomControlsEnabled { get; set; }
        public bool CompassEnabled { get; set; }
        public bool MyLocationButtonEnabled { get; set; }
        public bool MapToolbarEnabled { get; set; }
        public void SetZoomControlsEnabled(bool enabled) => ZoomControlsEnabled = enabled;
        public void SetCompassEnabled(bool enabled) => CompassEnabled = enabled;
    }

    public class CameraUpdate : Java.Lang.Object
    {
        internal Model.LatLng Target;
        internal float Zoom;
    }

    public static class CameraUpdateFactory
    {
        public static CameraUpdate NewLatLngZoom(Model.LatLng latLng, float zoom) => new CameraUpdate { Target = latLng, Zoom = zoom };
        public static CameraUpdate NewLatLng(Model.LatLng latLng) => new CameraUpdate { Target = latLng, Zoom = -1 };
        public static CameraUpdate NewCameraPosition(Model.CameraPosition position) => new CameraUpdate { Target = position.Target, Zoom = position.Zoom };
    }

    public class GoogleMap : Java.Lang.Object
    {
        public const int MapTypeNone = 0, MapTypeNormal = 1, MapTypeSatellite = 2, MapTypeTerrain = 3, MapTypeHybrid = 4;
        internal readonly List<Model.Marker> Markers = new List<Model.Marker>();
        public int MapType { get; set; } = MapTypeNormal;
        public UiSettings UiSettings { get; } = new UiSettings();
        public bool MyLocationEnabled { get; set; }
        public bool TrafficEnabled { get; set; }
        public Model.CameraPosition CameraPosition { get; private set; } = new Model.CameraPosition(new Model.LatLng(0, 0), 2);

        public Model.Marker AddMarker(Model.MarkerOptions options)
        {
            var m = new Model.Marker(options);
            Markers.Add(m);
            return m;
        }
        public void Clear() => Markers.Clear();
        public void MoveCamera(CameraUpdate update) =>
            CameraPosition = new Model.CameraPosition(update.Target, update.Zoom < 0 ? CameraPosition.Zoom : update.Zoom);
        /// <summary>
        /// The camera moves at once here, with none of the animation Android shows.
        /// </summary>
        public void AnimateCamera(CameraUpdate update) => MoveCamera(update);
        public void SetMyLocationEnabled(bool enabled) => MyLocationEnabled = enabled;

        public class MapClickEventArgs : EventArgs
        {
            public MapClickEventArgs(Model.LatLng point) { Point = point; }
            public Model.LatLng Point { get; }
        }
        public class MarkerClickEventArgs : EventArgs
        {
            public MarkerClickEventArgs(Model.Marker marker) { Marker = marker; }
            public Model.Marker Marker { get; }
            public bool Handled { get; set; }
        }
        public event EventHandler<MapClickEventArgs> MapClick;
        /// <summary>
        /// Nothing here raises MarkerClick, while on Android it fires when the user taps a marker.
        /// </summary>
        public event EventHandler<MarkerClickEventArgs> MarkerClick;

        /// <summary>The user taps the map at a position.</summary>
        public void Tap(double lat, double lng) => MapClick?.Invoke(this, new MapClickEventArgs(new Model.LatLng(lat, lng)));

        public override string ToString()
        {
            var parts = new List<string> { $"map type {MapType} camera {CameraPosition.Target}" };
            foreach (var m in Markers) parts.Add($"marker \"{m.Title}\" {m.Position}");
            return string.Join("; ", parts);
        }
    }

    /// <summary>The view the map fragment shows; the phone prints its map.</summary>
    public class MapView : Android.Widget.FrameLayout
    {
        public MapView(Context context) : base(context) { }
        public GoogleMap Map { get; internal set; }
    }

    public class MapFragment : Fragment
    {
        readonly GoogleMap _map = new GoogleMap();
        public static MapFragment NewInstance() => new MapFragment();
        public static MapFragment NewInstance(GoogleMapOptions options)
        {
            var f = new MapFragment();
            f._map.MapType = options.MapType;
            return f;
        }
        public override void OnCreate(Android.OS.Bundle savedInstanceState) => View = new MapView(Activity) { Map = _map };
        public void GetMapAsync(IOnMapReadyCallback callback) => Phone.Post(() => callback.OnMapReady(_map));
    }
}

namespace Android.Gms.Maps.Model
{
    public class LatLng : Java.Lang.Object
    {
        public LatLng(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }
        public double Latitude { get; }
        public double Longitude { get; }
        public override string ToString() => FormattableString.Invariant($"({Latitude}, {Longitude})");
    }

    public class CameraPosition : Java.Lang.Object
    {
        public CameraPosition(LatLng target, float zoom) { Target = target; Zoom = zoom; }
        public LatLng Target { get; }
        public float Zoom { get; }
    }

    public class BitmapDescriptor : Java.Lang.Object { }
    public static class BitmapDescriptorFactory
    {
        public const float HueRed = 0, HueGreen = 120, HueBlue = 240, HueAzure = 210;
        public static BitmapDescriptor FromResource(int resId) => new BitmapDescriptor();
        public static BitmapDescriptor DefaultMarker(float hue) => new BitmapDescriptor();
        public static BitmapDescriptor DefaultMarker() => new BitmapDescriptor();
    }

    public class MarkerOptions : Java.Lang.Object
    {
        internal LatLng Position;
        internal string Title, Snippet;
        internal bool IsDraggable;
        public MarkerOptions SetPosition(LatLng position) { Position = position; return this; }
        public MarkerOptions SetTitle(string title) { Title = title; return this; }
        public MarkerOptions SetSnippet(string snippet) { Snippet = snippet; return this; }
        public MarkerOptions SetIcon(BitmapDescriptor icon) => this;
        public MarkerOptions Draggable(bool draggable) { IsDraggable = draggable; return this; }
        public MarkerOptions InvokeIcon(BitmapDescriptor icon) => this;
    }

    public class Marker : Java.Lang.Object
    {
        internal Marker(MarkerOptions options) { Position = options.Position; Title = options.Title; Snippet = options.Snippet; }
        public LatLng Position { get; set; }
        public string Title { get; set; }
        public string Snippet { get; set; }
        /// <summary>
        /// The body is empty here, so the marker stays in the map's list and in its printed text,
        /// while Android takes it off the map.
        /// </summary>
        public void Remove() { }
        public void ShowInfoWindow() { }
    }
}
