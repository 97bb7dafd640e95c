/*
 * Carries a vehicle record as fourteen string auto-properties that stay null until set, plus an
 * image byte array that starts null.
 */
namespace BO
{
    public class LT_Vehicle_BO
    {
        public string _cc { get; set; }
        public string _ref { get; set; }
        public string _bdt { get; set; }
        public string _bst { get; set; }
        public string _bend { get; set; }
        /// <summary>
        /// The class computes nothing, so _dist is text that is not derived from any other field
        /// here.
        /// </summary>
        public string _dist { get; set; }
        public string _frd { get; set; }
        public string _tod { get; set; }
        public string _dept { get; set; }
        public string _loc { get; set; }
        public string _suid { get; set; }
        public string _uid { get; set; }
        public string _eby { get; set; }
        public string _op { get; set; }
        public byte[] _img_byte = null;
    }
}
