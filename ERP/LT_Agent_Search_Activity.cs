/*
 * Supplies the shared search screen's hooks for agents: how to fetch the agents for a date range,
 * which adapter shows them, and which text a search is matched against.
 */
using Android.App;
using Android.Widget;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ERP
{
    /// <summary>
    /// Agents by date range, searchable by reference, shop or agent name; returns "LT_Agent_BO".
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_Agent_Search_Activity : LT_Search_Activity
    {
        protected override string _title => "Agent";
        protected override string _result_key => "LT_Agent_BO";

        /// <summary>
        /// Sends _lid "0" and _op "2" together with the caller's range and entry user, plus _me's
        /// _uid and _cc.
        /// </summary>
        protected override async Task<IList> Get_List(string fr, string to, string eby) =>
            await new LT_WebService_Access().Get_Lt_Agent_Info(new BO.LT_Agent_BO { _fr = fr, _to = to, _eby = eby, _lid = "0", _uid = _me._uid, _cc = _me._cc, _op = "2" });

        protected override BaseAdapter Get_Adapter(IList list) => new LT_Adapter_Listview_Agent(this, Resource.Layout.lt_adapter_listview_agent, (List<BO.LT_Agent_BO>)list, 1);

        /// <summary>
        /// Joins the reference, shop name and agent name with spaces; the shared search screen
        /// matches queries against this text.
        /// </summary>
        protected override string Search_Text(object item)
        {
            var agent = (BO.LT_Agent_BO)item;
            return agent._ref_no + " " + agent._shop_name + " " + agent._agent_name;
        }
    }
}
