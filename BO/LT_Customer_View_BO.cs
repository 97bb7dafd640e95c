/*
 * Holds eleven string fields for showing a customer, each starting empty, with the coordinates in
 * _lat and _lng kept as text.
 */
namespace BO
{
    public class LT_Customer_View_BO
    {
        public string _cid = "";
        public string _cnm = "";
        public string _cad = "";
        public string _tnm = "";
        public string _tpec_nm = "";
        public string _lat = "";
        public string _lng = "";
        public string _lnm = "";
        public string _cdist = "";

        public string _ty_nm = "";
        public string _off_nm = "";
    }
}
