/*
 * Carries a farmer record as public string fields, which all start empty except _lid, which starts
 * as "1".
 */
namespace BO
{
    public class LT_Farmer_BO
    {
        public string _cc = "";
        public string _fid = "";
        public string _fnm = "";
        public string _fad = "";
        public string _fem = "";
        public string _fmo = "";
        public string _lat = "";
        public string _lng = "";
        public string _uid = "";
        public string _eby = "";
        public string _op = "";
        public string _lid = "1";
        public string _lnm = "";

        /// <summary>
        /// _gen_id and _gen_nm form an id-and-name pair, the same shape used by _train_id and
        /// _train. Setting one member of a pair does not fill the other.
        /// </summary>
        public string _gen_id = "";
        public string _gen_nm = "";

        public string _tnm = ""; // Recruitment Agent Name
        public string _tnum = ""; // Recruitment Agent Number

        public string _train = ""; // Previous Training
        public string _train_id = "";

        public string _occup = ""; // Occupation

    }
}
