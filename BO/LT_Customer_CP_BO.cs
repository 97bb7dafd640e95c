/*
 * Carries fourteen string values as a flat record with no logic of its own; callers set and read
 * the properties directly.
 */
namespace BO
{
    public class LT_Customer_CP_BO
    {
        /// <summary>
        /// Auto-properties start as null, so any value never assigned reads as null rather than an
        /// empty string.
        /// </summary>
        public string _cc { get; set; }
        public string _cid { get; set; }
        public string _ref { get; set; }
        public string _cnm { get; set; }
        public string _cad { get; set; }
        public string _pnm { get; set; }
        public string _pdg { get; set; }
        public string _pem { get; set; }
        public string _pmo { get; set; }
        public string _dep { get; set; }
        public string _uid { get; set; }
        public string _eby { get; set; }
        public string _op { get; set; }
        public string _st { get; set; }
    }
}
