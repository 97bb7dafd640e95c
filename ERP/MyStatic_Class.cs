using System;
using System.Collections.Generic;

namespace ERP
{
    /// <summary>
    /// Values shared by every screen: the service address, the signed-in user (set at sign-in)
    /// and the lists a screen hands to the next.
    /// </summary>
    public static class MyStatic_Class
    {
        public static string _Service_URL = Environment.GetEnvironmentVariable("ERP_SERVICE_URL") ?? "http://127.0.0.1:5080/";

        public static string _User_ID = "";
        public static string _C_Code = "";
        public static string _Login_Date = "";
        public static string _User_EmpID = "";
        public static string _Report_Name = "ERP_Report";

        public static List<BO.Master_BO> _Service_Status_With_All = new List<BO.Master_BO>();
        public static List<BO.Master_BO> _LT_User_With_All = new List<BO.Master_BO>();
        public static List<BO.Master_BO> _Report_Format = new List<BO.Master_BO>();

        public static List<BO.Farmer_Visit_Inside_BO> _list_farmer_visit_inside_data = new List<BO.Farmer_Visit_Inside_BO>();
        public static List<BO.LT_Visit_Inside_BO> _list_visit_inside_data = new List<BO.LT_Visit_Inside_BO>();
    }
}
