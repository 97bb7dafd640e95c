/*
 * Holds three string identifiers as auto-properties, each null until assigned.
 */
namespace BO
{
    public class AD_BO
    {
        public string _App_ID { get; set; }
        public string _App_BannerID { get; set; }
        public string _App_Interstitial_ID { get; set; }
    }
}
