/*
 * Extends DB_Access_BO with collection record data. Most members are auto-properties that stay
 * null until set, while _cs_id and _cs_nm start empty.
 */
namespace BO
{
    public class Collection_BO : DB_Access_BO
    {
        public string _ref_no { get; set; }
        public string _date { get; set; }
        public string _l_id { get; set; }
        public string _l_nm { get; set; }
        public string _cid { get; set; }
        public string _cnm { get; set; }
        public string _cloc { get; set; }
        public string _cadd { get; set; }
        public string _cs_id = "";
        public string _cs_nm = "";
        public string _c_type_nm { get; set; }
        public string _cm_id { get; set; }
        public string _cm_nm { get; set; }
        /// <summary>
        /// _amt is the only decimal here and starts at 0, so an unset amount reads as zero rather
        /// than null.
        /// </summary>
        public decimal _amt { get; set; }
        public string _receipt { get; set; }
        public string _rmk { get; set; }
        public string _uid { get; set; }
        public string _unm { get; set; }
        public string _fr_date { get; set; }
        public string _to_date { get; set; }

        /// <summary>
        /// These four members are plain fields, not properties, and they start null.
        /// </summary>
        public string _rpt_format;
        public string _rpt_file_name;

        public string _c_type;
        public string _coll_for_id;

    }
}
