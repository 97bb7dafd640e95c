/*
 * One thana in a user's location access: LT_Adapter_Loc_Permission shows its _name in a row and
 * sets _has_access from that row's check box.
 */
namespace BO
{
    public class LT_User_Location_BO
    {
        public string _code = "";
        public string _name = "";
        public string _entry_by = "";
        public string _user_id = "";
        public string _dept_uni_code = "";
        public string _xml_str = "";
        public bool _has_access;
        public int _op;
    }
}
