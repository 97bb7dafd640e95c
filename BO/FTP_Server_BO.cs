using System.Linq;

namespace BO
{
    public class FTP_Server_BO
    {
        /// <summary>
        /// Company ID
        /// </summary>
        public string _id { get; set; }

        /// <summary>
        /// Company Name
        /// </summary>
        public string _name { get; set; }

        /// <summary>
        /// Option from Form
        /// </summary>
        public string _option { get; set; }
    }
}
