using System;

namespace BO
{
    public class Error_BO
    {
        /// <summary>
        /// User ID
        /// </summary>
        public string _uid { get; set; }


        /// <summary>
        /// User Interface Name.
        /// </summary>
        public string _ui_name { get; set; }

        /// <summary>
        /// Function Name.
        /// </summary>
        public string _fn_name { get; set; }

        /// <summary>
        /// Error String
        /// </summary>
        public string _err { get; set; }

        /// <summary>
        /// Error Time
        /// </summary>
        public string _err_time { get; set; }
    }
}
