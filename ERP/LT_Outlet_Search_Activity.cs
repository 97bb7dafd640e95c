/*
 * Plugs outlets into the shared search screen. It fetches the outlets entered by the given user
 * between the two dates, shows them with the outlet list adapter, and matches the search box
 * against each outlet's id, name and mobile.
 */
using Android.App;
using Android.Widget;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ERP
{
    /// <summary>
    /// Outlets by date range, searchable by id, name or mobile; returns "LT_Outlet_BO".
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_Outlet_Search_Activity : LT_Search_Activity
    {
        protected override string _title => "Outlet";
        protected override string _result_key => "LT_Outlet_BO";

        protected override async Task<IList> Get_List(string fr, string to, string eby) =>
            await new LT_WebService_Access().Get_Lt_Outlet_Info(new BO.LT_Outlet_BO { _fr = fr, _to = to, _eby = eby, _lid = "0", _uid = _me._uid, _cc = _me._cc, _op = "2" });

        protected override BaseAdapter Get_Adapter(IList list) => new LT_Adapter_Listview_Outlet(this, Resource.Layout.lt_adapter_listview_outlet, (List<BO.LT_Outlet_BO>)list, 1);

        protected override string Search_Text(object item)
        {
            var outlet = (BO.LT_Outlet_BO)item;
            // The three fields are joined with spaces, so a query matches inside any one of them;
            // for example "ab" matches an outlet whose name contains "Ab".
            return outlet._out_id + " " + outlet._out_nm + " " + outlet._mob;
        }
    }
}
