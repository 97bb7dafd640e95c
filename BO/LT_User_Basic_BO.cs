/*
 * Holds six string auto-properties that stay null until set, plus a Boolean field, _ha, that
 * starts false.
 */
using System;

namespace BO
{
    public class LT_User_Basic_BO
    {
        public string _id { get; set; }
        public string _nm { get; set; }
        public string _lc { get; set; }
        public string _ln { get; set; }
        public string _dtn { get; set; }
        public string _dgn { get; set; }
        public Boolean _ha = false; // Is Attendance Present
    }
}
