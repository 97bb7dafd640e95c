/*
 * Holds eight string fields for a support record, each starting empty, so no member is null.
 */
namespace BO
{
    public class LT_Support_BO
    {
        public string _uid = "";
        public string _rfn = "";
        public string _sd = "";
        public string _fd = "";
        public string _sm = "";
        public string _fm = "";
        public string _cc = "";
        public string _op = "";
    }
}
