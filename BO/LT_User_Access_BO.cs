namespace BO
{
    /// <summary>
    /// This class inherits AD_BO, so each login result also carries the ad ids.
    /// </summary>
    public class LT_User_Access_BO : AD_BO
    {
        public string _admin_uid { get; set; }

        /// <summary>
        /// User ID
        /// </summary>
        public string _uid { get; set; }

        /// <summary>
        /// Logn User ID. 
        /// </summary>
        public string _uid_Backend { get; set; }
        /// <summary>
        /// This starts null, like the other properties.
        /// </summary>
        public string _name { get; set; }

        /// <summary>
        /// Company Code
        /// </summary>
        public string _cc { get; set; }

        /// <summary>
        /// _cc and _cc_Backend are separate values, and the same goes for _uid and _uid_Backend.
        /// </summary>
        public string _cc_Backend { get; set; }

        /// <summary>
        /// User Password
        /// </summary>
        public string _pwd { get; set; }

        /// <summary>
        /// Function Name.
        /// </summary>
        public string _fn { get; set; }

        /// <summary>
        /// Start Time
        /// </summary>
        public string _st { get; set; }

        /// <summary>
        /// End Time
        /// </summary>
        public string _et { get; set; }

        /// <summary>
        ///  Employee Internal ID
        /// </summary>
        public string _int { get; set; }

        /// <summary>
        /// Employee ID
        /// </summary>
        public string _empid { get; set; }

        /// <summary>
        /// Last Login Date
        /// </summary>
        public string _login_date { get; set; }

        /// <summary>
        /// Is Admin
        /// </summary>
        public string _isadmin { get; set; }

        /// <summary>
        /// Is Super Admin
        /// </summary>
        public string _is_sup_admin { get; set; }

        /// <summary>
        /// Is Need to GPS Tracing.
        /// </summary>
        public string _is_need_trace { get; set; }

        /// <summary>
        /// Option
        /// </summary>
        public int _op { get; set; }

        /// <summary>
        /// OS - Android or IOS
        /// </summary>
        public string _os { get; set; }

        /// <summary>
        /// Device Model
        /// </summary>
        public string _model { get; set; }

        /// <summary>
        ///  Device Manufacture Company Name.
        /// </summary>
        public string _manufacturer { get; set; }

        /// <summary>
        /// ICMEI Number of Device.
        /// </summary>
        public string _device_id { get; set; }
        /// <summary>
        /// The validity and permission flags are text, not bool, so checks compare strings.
        /// </summary>
        public string _isvalid_user { get; set; }
        public string _message { get; set; }
        public string _has_access_mm { get; set; }
        public string _has_vd_mm { get; set; }
        public string _som_date { get; set; }
        public string _coll_permission { get; set; }
        public string _invoice_permission { get; set; }
        public string _delivery_permission { get; set; }
        /// <summary>
        /// This stays null when no picture is loaded.
        /// </summary>
        public byte[] _user_image { get; set; }

        /// <summary>
        /// These two are fields with initial values, so the token starts empty and the attendance
        /// flag starts at "0".
        /// </summary>
        public string _token = "";
        public string _attendance_found = "0";
    }
}
