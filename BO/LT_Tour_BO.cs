/*
 * Carries a tour record as fourteen string auto-properties, each null until assigned. The class
 * holds no numbers or dates, so parsing and validation belong to the code that reads it.
 */
namespace BO
{
    public class LT_Tour_BO
    {
        public string _cc { get; set; }
        public string _ref { get; set; }
        public string _tdt { get; set; }
        public string _tloc { get; set; }
        public string _desc { get; set; }
        public string _fed { get; set; }
        public string _frd { get; set; }
        public string _tod { get; set; }
        public string _dept { get; set; }
        public string _loc { get; set; }
        public string _suid { get; set; }
        public string _uid { get; set; }
        public string _eby { get; set; }
        public string _op { get; set; }
    }
}
