/*
 * Carries agent record data as public fields. Every string starts empty except _lid, and _img_byte
 * holds optional image bytes.
 */
namespace BO
{
    public class LT_Agent_BO
    {
        public string _cc = "";
        public string _ref_no = "";
        public string _lat = "";
        public string _lng = "";
        public string _uid = "";
        public string _unm = "";
        public string _eby = "";
        public string _op = "";
        /// <summary>
        /// _lid starts as "1" rather than empty, so a record that never sets it still carries that
        /// value.
        /// </summary>
        public string _lid = "1";
        public string _lnm = "";
        public string _att = "";
        public string _att_female = "";
        public string _shop_name = "";
        public string _agent_name = "";
        public string _contact1 = "";
        public string _agent_type_id = "";
        public string _agent_type_nm = "";
        public string _agent_product_type_id = "";
        public string _agent_product_type_nm = "";
        public string _contact2 = "";
        public string _date = "";
        public string _fr = "";
        public string _to = "";
        public string _email = "";
        public string _product_source = "";
        /// <summary>
        /// Stays null until image bytes are assigned, so readers must handle the null case.
        /// </summary>
        public byte[] _img_byte = null;
    }
}
