/*
 * Groups billing and purchase details as public string fields. _code, _name, _user_id, _no_officer
 * and _option start as "0", and the rest start empty, so no field reads as null.
 */
namespace BO
{
    public class Billing_BO
    {
        public string _code = "0";
        public string _name = "0";
        public string _desc = "";
        public string _product_keyword = "";
        public string _user_id = "0";
        public string _no_officer = "0";
        public string _purchase_id = "";
        public string _purchase_token = "";
        public string _purchase_state = "";
        public string _module_name = "";
        public string _option = "0";
    }
}
