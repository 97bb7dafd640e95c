/*
 * Holds a yearly sales target with one string field per month, January through December. It also
 * carries user, _c_code, date range and report settings, and a result status and message.
 */
using System;

namespace BO
{
    public class Sales_Target_BO
    {
        public string _fr_date { get; set; }
        public string _to_date { get; set; }
        public string _year = "";
        public string _january = "";
        public string _february = "";
        public string _march = "";
        public string _april = "";
        public string _may = "";
        public string _june = "";
        public string _july = "";
        public string _august = "";
        public string _september = "";
        public string _october = "";
        public string _november = "";
        public string _december = "";
        public string _user_id = "";
        public string _c_code = "";
        public string _option = "";
        public string _rpt_format = "";
        public string _rpt_file_name = "";

        /// <summary>
        /// _op is an int starting at 0, separate from the string _option. _res_status starts false
        /// and _res_message starts empty, so an instance no one has updated reads as false with no
        /// message.
        /// </summary>
        public int _op = 0;
        public Boolean _res_status = false;
        public string _res_message = "";
        public string _entry_by = "";
    }
}
