/*
 * Holds one string auto-property, _last_update_time, which is text and null until assigned.
 */
namespace BO
{
    public class Location_Update_BO
    {
        public string _last_update_time { get; set; }
    }
}
