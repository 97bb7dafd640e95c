/*
 * Carries a customer record in two styles. The first eleven members are auto-properties that stay
 * null until set, and the rest are fields with defaults, so unset values read as empty, "1" or
 * "0".
 */
namespace BO
{
    public class LT_Customer_BO
    {
        public string _cc { get; set; }
        public string _cid { get; set; }
        public string _cnm { get; set; }
        public string _cad { get; set; }
        public string _cem { get; set; }
        public string _cmo { get; set; }
        public string _uid { get; set; }
        public string _eby { get; set; }
        public string _op { get; set; }
        public string _st { get; set; }
        public string _st_a { get; set; }

        public string _cbreed = "";
        public string _fsize = "";
        public string _faci = "";
        public string _ctype = "";
        public string _ctype_nm = "";
        public string _rem = "";

        public string _lat = "";
        public string _lng = "";
        /// <summary>
        /// _oid and _lid start at "1", the same default that _lid has in the agent, farmer,
        /// meeting, outlet and visit classes.
        /// </summary>
        public string _oid = "1";
        public string _onm = "";
        public string _lid = "1";
        public string _lnm = "";
        public string _fid = "";
        public string _fnm = "";
        public string _tid = "";
        public string _tnm = "";
        public string _tnum = "";
        public string _hhs = "";
        public string _murn = "";
        /// <summary>
        /// _dist and _no_of_emp start as "0", so they parse as numbers even when they are never
        /// set.
        /// </summary>
        public string _dist = "0";
        public string _no_of_emp = "0";
    }
}
