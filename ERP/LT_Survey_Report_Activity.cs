/*
 * Reuses the meeting report screen, changing only its heading and the survey report file
 * requested, both set in the constructor before OnCreate reads them.
 */
using Android.App;

namespace ERP
{
    /// <summary>
    /// The meeting module's report screen, for surveys.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_Survey_Report_Activity : LT_Meeting_Report_Activity
    {
        public LT_Survey_Report_Activity()
        {
            _title = "Survey Report";
            _report_file_name = "Lt_Survey_Info";
        }
    }
}
