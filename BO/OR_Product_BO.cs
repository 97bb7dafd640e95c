/*
 * Carries one product line in which _rate, _dis, _bns, _vat and _net_amt are decimals. The class
 * computes nothing, so _net_amt must be set by whoever fills the other values.
 */
namespace BO
{
    public class OR_Product_BO
    {
        public string _cc { get; set; }
        public string _pid { get; set; }
        public string _pnm { get; set; }
        public string _tid { get; set; }
        public string _tnm { get; set; }
        public string _uid { get; set; }
        public string _unm { get; set; }
        /// <summary>
        /// _qty is a field that starts at 1, not 0, so an unset quantity counts as one unit; the
        /// other decimals start at 0.
        /// </summary>
        public decimal _qty = 1;
        public decimal _rate { get; set; }
        public decimal _dis { get; set; }
        public decimal _bns { get; set; }
        public decimal _vat { get; set; }
        public decimal _net_amt { get; set; }
        public string _rlb { get; set; }
        public string _st { get; set; }
        public string _userid { get; set; }
        public string _discount_id { get; set; }
        public string _discount_nm { get; set; }
        public string _curr_nm { get; set; }
        /// <summary>
        /// _op is an int here, unlike the string _op found in many other classes of this namespace.
        /// </summary>
        public int _op { get; set; }

    }
}
