/*
 * Holds a dashboard detail row as eight strings that start empty, plus a Boolean, _ha, that starts
 * false.
 */
using System;

namespace BO
{
    public class LT_Dashboard_Detail_BO
    {

        public string _id = "";
        public string _nm = "";
        public string _dp = "";
        public string _dg = "";
        public string _lo = "";
        public string _mo = "";
        public string _ad = "";
        public string _tm = "";
        public Boolean _ha = false; // Is Attendance Present
        
    }
}
