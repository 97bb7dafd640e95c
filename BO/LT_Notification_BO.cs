/*
 * Holds nine string auto-properties for a notification, each null until set, so readers must check
 * or default them before use.
 */
namespace BO
{
    public class LT_Notification_BO
    {
        public string _cc { get; set; }
        public string _dt { get; set; }
        public string _sub { get; set; }
        public string _mes { get; set; }
        public string _new { get; set; }
        public string _uid { get; set; }
        public string _xml { get; set; }
        public string _fr { get; set; }
        public string _op { get; set; }
    }
}
