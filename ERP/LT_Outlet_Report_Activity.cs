/*
 * Reuses the meeting report screen, changing only its heading and the report file requested, both
 * set in the constructor before OnCreate reads them.
 */
using Android.App;

namespace ERP
{
    /// <summary>
    /// The meeting module's report screen, for outlets.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_Outlet_Report_Activity : LT_Meeting_Report_Activity
    {
        public LT_Outlet_Report_Activity()
        {
            _title = "Outlet Report";
            _report_file_name = "Lt_Outlet_Info";
        }
    }
}
