/*
 * Extends LT_Basic_BO with string fields for a single dashboard view: last address and time,
 * attendance in and out, visit, collection, bill, travel and task figures, and coordinates. All of
 * these fields start empty.
 */
namespace BO
{
    public class LT_Dashboard_Single_BO : LT_Basic_BO
    {
        
        public string _last_add = "";
        public string _last_time = "";
        public string _gps_off = "";
        public string _total_loc = "";
        
        public string _att_in_time = "";
        public string _att_in_add = "";
        public string _att_out_time = "";
        public string _att_out_add = "";

        public string _no_of_visit = "";

        public string _coll_amt = "";
        
        public string _no_of_bill = "";
        public string _bill_amt = "";

        public string _no_of_tra = "";
        public string _tra_amt = "";

        public string _mytask_done = "";
        public string _mytask_pending = "";
        public string _asstask_done = "";
        public string _asstask_pending = "";

        /// <summary>
        /// The in, out and last-location coordinates are strings, so each pair must be parsed
        /// before it is used for a map or for distance work.
        /// </summary>
        public string _lat_in = "";
        public string _lng_in = "";
        public string _lat_out = "";
        public string _lng_out = "";

        public string _lat_loc = "";
        public string _lng_loc = "";
        public string _title = "";      
    }
}
