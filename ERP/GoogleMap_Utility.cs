using Android.App;
using Android.Content;
using Android.Locations;
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace ERP
{
    /// <summary>
    /// The phone's position from its GPS, and distances between positions.
    /// </summary>
    public class GoogleMap_Utility
    {
        private LocationManager Get_Location_Manager() => (LocationManager)Application.Context.GetSystemService(Context.LocationService);

        public bool Is_Location_Service_ON(Activity activity)
        {
            return Get_Location_Manager().IsProviderEnabled(LocationManager.GpsProvider);
        }

        /// <summary>
        /// The last GPS fix, or null when there is none.
        /// </summary>
        public Task<BO.LT_Location_BO> Get_Latitude_Longitude()
        {
            Location location = Get_Location_Manager().GetLastKnownLocation(LocationManager.GpsProvider);
            if (location == null)
            {
                return Task.FromResult<BO.LT_Location_BO>(null);
            }
            return Task.FromResult(new BO.LT_Location_BO
            {
                _latitude = location.Latitude.ToString(CultureInfo.InvariantCulture),
                _longitude = location.Longitude.ToString(CultureInfo.InvariantCulture)
            });
        }

        /// <summary>
        /// The last GPS fix with the geocoder's first address line in _remark (empty when no
        /// address is found), or null when there is no fix.
        /// </summary>
        public async Task<BO.LT_Location_BO> Get_Current_Location()
        {
            BO.LT_Location_BO lbo = await Get_Latitude_Longitude();
            if (lbo != null)
            {
                var addresses = await new Geocoder(Application.Context).GetFromLocationAsync(double.Parse(lbo._latitude, CultureInfo.InvariantCulture), double.Parse(lbo._longitude, CultureInfo.InvariantCulture), 1);
                lbo._remark = addresses.FirstOrDefault()?.GetAddressLine(0) ?? "";
            }
            return lbo;
        }

        /// <summary>
        /// Great-circle distance: unit 'K' kilometres, 'N' nautical miles, otherwise miles.
        /// </summary>
        public double distance(double lat1, double lon1, double lat2, double lon2, char unit)
        {
            double theta = lon1 - lon2;
            double dist = Math.Sin(deg2rad(lat1)) * Math.Sin(deg2rad(lat2)) + Math.Cos(deg2rad(lat1)) * Math.Cos(deg2rad(lat2)) * Math.Cos(deg2rad(theta));
            dist = rad2deg(Math.Acos(Math.Min(1, Math.Max(-1, dist)))) * 60 * 1.1515;
            if (unit == 'K')
            {
                dist = dist * 1.609344;
            }
            else if (unit == 'N')
            {
                dist = dist * 0.8684;
            }
            return dist;
        }

        private double deg2rad(double deg) => deg * Math.PI / 180.0;
        private double rad2deg(double rad) => rad / Math.PI * 180.0;
    }
}
