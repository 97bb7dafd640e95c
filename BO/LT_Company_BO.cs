using System;
using System.Linq;

namespace BO
{
    /// <summary>
    /// This Class used for Company Registration.
    /// </summary>
    public class LT_Company_BO
    {
        /// <summary>
        /// User Company ID
        /// </summary>
        public string _c_code { get; set; }

        /// <summary>
        /// Compnay Name
        /// </summary>
        public string _c_name { get; set; }

        /// <summary>
        /// Company Address
        /// </summary>
        public string _adress { get; set; }

        /// <summary>
        /// User Name.
        /// </summary>
        public string _user_name { get; set; }

        /// <summary>
        /// User Password
        /// </summary>
        public string _user_pwd { get; set; }
        
        /// <summary>
        /// Auth Person Name
        /// </summary>
        public string _name { get; set; }

        /// <summary>
        /// Business
        /// </summary>
        public string _business { get; set; }

        /// <summary>
        /// Authorize Person Email ID
        /// </summary>
        public string _email { get; set; }

        /// <summary>
        /// Authorize Person Mobile.
        /// </summary>
        public string _mobile { get; set; }

        /// <summary>
        /// Country Code
        /// </summary>
        public string _country_code { get; set; }

        /// <summary>
        /// Country Name
        /// </summary>
        public string _country_name { get; set; }

        /// <summary>
        /// Device ID from Device
        /// </summary>
        public string _device_id { get; set; }

        /// <summary>
        /// First Date of Registration.
        /// </summary>
        public string _first_date { get; set; }

        /// <summary>
        /// Registration Date
        /// </summary>
        public string _reg_date { get; set; }

        /// <summary>
        /// Expirydate of License
        /// </summary>
        public string _expiry_date { get; set; }

        /// <summary>
        /// No of Officer
        /// </summary>
        public string _no_of_officer { get; set; }

        /// <summary>
        /// Active or In Active Status
        /// </summary>
        public string _status { get; set; }

        /// <summary>
        /// Remark.
        /// </summary>
        public string _remark { get; set; }

        /// <summary>
        /// Option form Action.
        /// </summary>
        public string _option { get; set; }
    }
}
