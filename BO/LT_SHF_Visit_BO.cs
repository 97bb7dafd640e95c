/*
 * Carries a visit record in which the first twelve members are auto-properties that stay null
 * until set. The rest are fields that start empty, except _img_byte, which starts null.
 */
namespace BO
{
    public class LT_SHF_Visit_BO
    {
        public string _ref { get; set; }
        public string _vdt { get; set; }
        public string _cid { get; set; }
        public string _cnm { get; set; }
        public string _lnm { get; set; }
        public string _add { get; set; }
        public string _lat { get; set; }
        public string _lng { get; set; }
        public string _vlat { get; set; }
        public string _vlng { get; set; }
        public string _cc { get; set; }
        public string _uid { get; set; }
        public string _dist = "";

        /// <summary>
        /// Counts per type, egg figures and chicken figures are all text, so totals or revenues
        /// need parsing and must allow for empty strings.
        /// </summary>
        public string _house_size = "";
        public string _layer = "";
        public string _broiler = "";
        public string _sasso = "";
        public string _kienyeji = "";

        /// <summary>
        /// The egg values mix per-day and per-week fields, so combining them needs a unit
        /// conversion first. For example, 10 per day in _egg_coll_day becomes 70 per week before it
        /// is compared with _egg_sales_week.
        /// </summary>
        public string _egg_coll_day = "";
        public string _egg_con_week = "";
        public string _egg_sales_week = "";
        public string _egg_price = "";

        // Poultry Production Chicken
        public string _chk_con_week = "";
        public string _chk_sales_week = "";
        public string _chk_price = "";

        public string _other = "";
        public string _cad = "";
        public string _eby = "";
        public string _endt = "";
        public string _op = "";

        /// <summary>
        /// _ftid and _ftnm form an id-and-name pair.
        /// </summary>
        public string _ftid = "";
        public string _ftnm = "";
        public byte[] _img_byte = null;
    }
}
