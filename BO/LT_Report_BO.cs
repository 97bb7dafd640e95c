/*
 * Carries the filters of a report request as strings: the date range, the report file and format,
 * the user and the status, plus an integer option.
 */
namespace BO
{
    public class LT_Report_BO
    {
        public string _from_date = "";
        public string _to_date = "";
        public string _report_file_name = "";
        public string _report_format = "";
        public string _sub_user_id = "";
        public string _ser_status = "";
        public string _user_id = "";
        public string _cc = "";
        public string _loc_code = "";
        public string _op2 = "";
        public int _option;
    }
}
