/*
 * Holds one record as string auto-properties with no logic or validation; each property starts as
 * null, because the empty constructor sets nothing.
 */
namespace BO
{
    public class BTS_Basic_BO
    {
        public string _bid { get; set; }
        public string _ds { get; set; }
        public string _th { get; set; }
        public string _ad { get; set; }
        public string _type { get; set; }
        public string _om { get; set; }
        public string _in { get; set; }
        public string _im { get; set; }
        public string _lat { get; set; }
        public string _lng { get; set; }
        public string _st { get; set; }
        public string _st_txt { get; set; }
        public BTS_Basic_BO() { }
    }
}
