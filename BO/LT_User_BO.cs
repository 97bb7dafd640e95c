/*
 * A user's string fields and an integer _op; the map screens show _nm as their title.
 */
namespace BO
{
    public class LT_User_BO
    {
        public string _id = "";
        public string _nm = "";
        public string _dc = "";
        public int _op;
    }
}
