/*
 * Holds eleven string auto-properties, each null until set, and serves as the base class that
 * LT_Dashboard_All_BO, LT_Dashboard_Single_BO and OR_Dashboard_All_BO inherit.
 */
namespace BO
{
    public class LT_Basic_BO
    {
        public string _cc { get; set; }
        public string _frd { get; set; }
        public string _tod { get; set; }
        public string _dept { get; set; }
        public string _loc { get; set; }
        public string _suid { get; set; }
        public string _uid { get; set; }
        public string _eby { get; set; }
        public string _op { get; set; }
        public string _op1 { get; set; }
        public string _op2 { get; set; }
    }
}
