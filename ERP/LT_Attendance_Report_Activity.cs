using Android.App;

namespace ERP
{
    /// <summary>
    /// The shared report screen; its "option" (a string) names what it shows, and
    /// MyEnum.LT_Activity_Options.farmer_visit, the only one, shows farmer visits: the visits of
    /// every user in a date range (no "LT_User_BO" is passed). A row is not picked here; its detail
    /// button opens the visit read-only and its map button the farmer's and the visit's positions.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_Attendance_Report_Activity : LT_Farmer_Visit_Search_Activity
    {
        protected override string _result_key => null;
    }
}
