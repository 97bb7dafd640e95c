/*
 * Holds a position as invariant-culture strings plus a free-text remark.
 */
namespace BO
{
    public class LT_Location_BO
    {
        public string _latitude = "";
        public string _longitude = "";
        public string _remark = "";
    }
}
