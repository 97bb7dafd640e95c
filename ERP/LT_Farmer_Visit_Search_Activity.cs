/*
 * Supplies the shared search screen's hooks for farmer visits: the date-range fetch, the row
 * adapter and the searchable text. LT_Attendance_Report_Activity derives from this class and
 * overrides only the result key.
 */
using Android.App;
using Android.Widget;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ERP
{
    /// <summary>
    /// Farmer visits by date range, searchable by reference, farmer name or mobile; returns
    /// "LT_Farmer_Visit_BO".
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_Farmer_Visit_Search_Activity : LT_Search_Activity
    {
        protected override string _title => "Visit";
        protected override string _result_key => "LT_Farmer_Visit_BO";

        /// <summary>
        /// Sends _loc "0" and _op "2" with the range and entry user, plus _me's _uid and _cc.
        /// </summary>
        protected override async Task<IList> Get_List(string fr, string to, string eby) =>
            await new LT_WebService_Access().Get_Farmer_Visit(new BO.LT_Farmer_Visit_BO { _frd = fr, _tod = to, _eby = eby, _loc = "0", _uid = _me._uid, _cc = _me._cc, _op = "2" });

        protected override BaseAdapter Get_Adapter(IList list) => new LT_Adapter_Listview_Farmer_Visit(this, Resource.Layout.lt_adapter_listview_farmer_visit, (List<BO.LT_Farmer_Visit_BO>)list, 1);

        /// <summary>
        /// Joins the reference, farmer name and mobile with spaces to form the text a search is
        /// matched against.
        /// </summary>
        protected override string Search_Text(object item)
        {
            var visit = (BO.LT_Farmer_Visit_BO)item;
            return visit._ref + " " + visit._cnm + " " + visit._cmo;
        }
    }
}
