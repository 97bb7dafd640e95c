/*
 * Carries an outlet record as public fields: contact and location data, grouped product-suffix
 * values, supply-source id-and-name pairs, type and date filters, and an image. Every string
 * starts empty except _lid, which starts as "1".
 */
namespace BO
{
    public class LT_Outlet_BO
    {
        public string _cc = "";
        public string _out_id = "";
        public string _out_nm = "";
        public string _add = "";
        public string _lat = "";
        public string _lng = "";
        public string _uid = "";
        public string _unm = "";
        public string _eby = "";
        public string _op = "";
        public string _lid = "1";
        public string _lnm = "";
        public string _mob = "";
        public string _email = "";
        /// <summary>
        /// The _dc_ and _pr_ groups use the same four suffixes, _ken, _bro, _sas and _sas_2, so
        /// each field in one group has a counterpart in the other.
        /// </summary>
        public string _dc_ken = "";
        public string _dc_bro = "";
        public string _dc_sas = "";
        public string _dc_sas_2 = "";
        public string _pr_ken = "";
        public string _pr_bro = "";
        public string _pr_sas = "";
        public string _pr_sas_2 = "";

        public string _source = "";
        public string _out_typeid = "";
        public string _frez_id = "";
        /// <summary>
        /// Each source keeps an id field and a name field side by side, and setting one does not
        /// fill the other.
        /// </summary>
        public string _source_sasso_id = "";
        public string _source_sasso_nm = "";
        public string _source_broiler_id = "";
        public string _source_broiler_nm = "";
        public string _source_kienyeji_id = "";
        public string _source_kienyeji_nm = "";

        public string _out_typenm = "";
        public string _date = "";
        public string _fr = "";
        public string _to = "";
        /// <summary>
        /// Stays null until image bytes are assigned.
        /// </summary>
        public byte[]  _img_byte = null;
    }
}
