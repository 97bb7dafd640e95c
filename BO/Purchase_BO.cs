/*
 * Carries a purchase document made of header strings, a list of OR_Product_BO lines and report
 * settings. The list starts empty, and each instance gets its own. _type_id, _prdid and _wh_id
 * start as "0", and the other strings start empty.
 */
using System.Collections.Generic;

namespace BO
{
    public class Purchase_BO
    {
        public string _ref = "";
        public string _date = "";
        public string _sid = "";
        public string _snm = "";
        public string _rmk = "";
        public List<OR_Product_BO> _product_list = new List<OR_Product_BO>();
        /// <summary>
        /// _amount is text and is not computed from _product_list, so the code that fills it must
        /// keep it in line with the lines.
        /// </summary>
        public string _amount = "";
        public string _type_id = "0";
        public string _prdid = "0";
        public string _wh_id = "0";
        public string _wh_nm = "";
        public string _cc = "";
        public string _uid = "";
        public string _xml = "";
        public string _op = "";
        public string _fr_dt = "";
        public string _to_dt = "";
        public string _rpt_fmt = "";
        public string _rpt_fn = "";
    }
}
