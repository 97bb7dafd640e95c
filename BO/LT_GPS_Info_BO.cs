/*
 * Holds five string auto-properties, each null until assigned, with no computed values.
 */
namespace BO
{
    public class LT_GPS_Info_BO
    {
        public string _uid { get; set; }
        public string _st { get; set; }
        public string _et { get; set; }
        public string _dur { get; set; }
        public string _op { get; set; }
    }
}
