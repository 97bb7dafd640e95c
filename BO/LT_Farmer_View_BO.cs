namespace BO
{
    /// <summary>
    /// All fields start empty, coordinates included, so callers parse them as text before using
    /// them as numbers.
    /// </summary>
    public class LT_Farmer_View_BO
    {
        public string _cid = "";
        public string _cnm = "";
        public string _cad = "";
        public string _lat = "";
        public string _lng = "";
        public string _lnm = "";
    }
}
