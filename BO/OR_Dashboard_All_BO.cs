/*
 * Extends LT_Basic_BO with string fields for dashboard figures: a group of _od_ values, plus
 * monthly target, actual and comparison values for sales and collection. All of these fields start
 * empty.
 */
namespace BO
{
    public class OR_Dashboard_All_BO:LT_Basic_BO
    {
        
        public string _od_sales = "";
        public string _od_coll = "";
        public string _od_order = "";
        public string _od_invoice = "";
        public string _od_deliver = "";
        public string _od_cancel = "";
        public string _od_coll_qty = "";
        public string _od_coll_verify_qty = "";
        public string _od_coll_decline = "";

        public string _mon_starget = "";
        public string _mon_sales = "";
        /// <summary>
        /// The comparison fields are stored, not computed from the target and actual fields, so the
        /// code that fills them must keep the three consistent.
        /// </summary>
        public string _mon_target_vs_sales = "";

        public string _mon_ctarget = "";
        public string _mon_coll = "";
        public string _mon_target_vs_coll = "";
        public string _title = "";
    }
}
