/*
 * Carries a meeting record as public fields: strings that start empty, _lid preset to "1", and an
 * image byte array that starts null.
 */
namespace BO
{
    public class LT_Meeting_BO
    {
        public string _cc = "";
        public string _ref_no = "";
        public string _lat = "";
        public string _lng = "";
        public string _uid = "";
        public string _unm = "";
        public string _eby = "";
        public string _op = "";
        public string _lid = "1";
        public string _lnm = "";
        /// <summary>
        /// _att and _att_female are separate strings, so any combined figure needs both to be
        /// parsed.
        /// </summary>
        public string _att = "";
        public string _att_female = "";
        public string _ward = "";
        public string _date = "";
        public string _fr = "";
        public string _to = "";
        public byte[] _img_byte = null;
    }
}
