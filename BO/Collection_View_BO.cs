/*
 * Holds a collection record's values as eleven string fields, all starting empty, including the
 * amount, which is kept as text rather than as a number.
 */
namespace BO
{
    public class Collection_View_BO
    {
        public string _ref = "";
        public string _dt = "";
        public string _dtt = "";
        public string _loc = "";
        public string _nm = "";
        public string _pnm = "";
        public string _amt = "";
        public string _rpt = "";
        public string _unm = "";
        public string _st = "";
        public string _pay_for_nm = "";
    }
}
