/*
 * Carries five string settings; all start empty except _customer_view_permission, which starts as
 * "1".
 */
namespace BO
{
    public class Company_Setup_BO
    {
        public string _user_id = "";
        public string _c_code = "";
        public string _value = "";
        public string _option = "";
        public string _customer_view_permission = "1";
    }
}
