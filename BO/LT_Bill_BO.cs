/*
 * Carries a bill record as string auto-properties that stay null until set, plus an image byte
 * array field that starts null.
 */
namespace BO
{
    public class LT_Bill_BO
    {
        public string _cc { get; set; }
        public string _ref { get; set; }
        public string _bdt { get; set; }
        public string _btpc { get; set; }
        public string _btpn { get; set; }
        public string _bdesc { get; set; }
        /// <summary>
        /// The amount is kept as text, so any arithmetic needs a parse first and must allow for
        /// null.
        /// </summary>
        public string _bamt { get; set; }
        public string _fed { get; set; }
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
