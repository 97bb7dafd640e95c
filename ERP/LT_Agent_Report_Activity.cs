/*
 * Reuses the meeting report screen, changing only the title and the report file name, which its
 * constructor sets in the base class's fields.
 */
using Android.App;

namespace ERP
{
    /// <summary>
    /// The meeting module's report screen, for agents.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_Agent_Report_Activity : LT_Meeting_Report_Activity
    {
        public LT_Agent_Report_Activity()
        {
            _title = "Agent Report";
            _report_file_name = "Lt_Agent_Info";
        }
    }
}
