using Android.App;
using Android.Widget;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ERP
{
    /// <summary>
    /// Small-holder farmer visits by visit date range, searchable by reference, farmer name or
    /// address; returns "LT_Visit_BO". Each row's detail and map buttons open the visit read-only
    /// and the visit's location.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_Customer_Visit_SHF_Search_Activity : LT_Search_Activity
    {
        protected override string _title => "Visit";
        protected override string _result_key => "LT_Visit_BO";

        /// <summary>The visit has no from/to fields: _vdt.._endt carry the date range.</summary>
        protected override async Task<IList> Get_List(string fr, string to, string eby) =>
            await new LT_WebService_Access().Get_Customer_Visit_SHF(new BO.LT_SHF_Visit_BO { _vdt = fr, _endt = to, _eby = eby, _uid = _me._uid, _cc = _me._cc, _op = "2" });

        protected override BaseAdapter Get_Adapter(IList list) => new LT_Adapter_Listview_Customer_Visit_SHF(this, Resource.Layout.lt_adapter_listview_customer_visit_shf, (List<BO.LT_SHF_Visit_BO>)list, 1);

        protected override string Search_Text(object item)
        {
            var visit = (BO.LT_SHF_Visit_BO)item;
            return visit._ref + " " + visit._cnm + " " + visit._cad;
        }
    }
}
