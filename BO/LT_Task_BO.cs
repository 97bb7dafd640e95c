/*
 * Carries a task record in which _tb and _id are auto-properties that stay null until set. The
 * other strings start empty, and _ha starts false.
 */
using System;

namespace BO
{
    public class LT_Task_BO
    {
        public string _tb { get; set; }
        public string _id { get; set; }
        public string _sid = "";
        public string _rfn = "";
        public string _td = "";
        public string _tm = "";
        public string _fm = "";
        public string _fd = "";
        public string _cc = "";
        public string _xml = "";
        public string _op = "";
        public Boolean _ha = false;

        /// <summary>
        /// _snm, _sdg, _sde and _slo are separate from _sid, so setting the id does not fill them.
        /// </summary>
        public string _snm = ""; //  Employee Name
        public string _sdg = ""; //  Employee Designation
        public string _sde = ""; //  Employee Department
        public string _slo = ""; //  Employee Location
    }
}
