/*
 * Extends LT_Basic_BO with twenty-two string fields for dashboard totals, grouped by activity,
 * in/out, visit, collection, bill, travel, tour and task figures, all starting empty.
 */
namespace BO
{
    public class LT_Dashboard_All_BO:LT_Basic_BO
    {
        public string _active = "";
        public string _delay_below = "";
        public string _delay_over = "";
        public string _not_found_today = "";

        public string _in_done = "";
        public string _in_pending = "";
        public string _out_done = "";
        public string _out_pending = "";

        public string _visit_done_emp = "";
        public string _visit_not_done_emp = "";
        public string _visit_number = "";

        /// <summary>
        /// Counts and amounts are stored as text. A caller that sums or compares them must parse
        /// them first and treat an empty string as never set.
        /// </summary>
        public string _coll_num = "";
        public string _coll_amt = "";
        public string _no_of_bill = "";
        public string _bill_amt = "";
        public string _no_of_tra = "";
        public string _tra_amt = "";
        public string _tour = "";
        
        public string _mytask_done = "";
        public string _mytask_pending = "";
        public string _asstask_done = "";
        public string _asstask_pending = "";
    }


}
