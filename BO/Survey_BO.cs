/*
 * Extends DB_Access_BO with survey data: seven string auto-properties that stay null until set,
 * five id-and-name answer pairs, and two report fields that start null.
 */
namespace BO
{
    public class Survey_BO : DB_Access_BO
    {
        public string _ref_no { get; set; }
        public string _date { get; set; }
        public string _date_str { get; set; }
        public string _uid { get; set; }
        public string _unm { get; set; }
        public string _fr_date { get; set; }
        public string _to_date { get; set; }
        /// <summary>
        /// Each answer id starts as "0" rather than empty, so it parses as a number even when
        /// unset. Its name starts empty, and setting one member of a pair does not fill the other.
        /// </summary>
        public string _SASSO_Chicken_YESNO_ID = "0";
        public string _SASSO_Chicken_YESNO_Name = "";
        public string _Poultry_Training_YESNO_ID = "0";
        public string _Poultry_Training_YESNO_Name = "";
        public string _Keep_Poultry_YESNO_ID = "0";
        public string _Keep_Poultry_YESNO_Name = "";
        public string _Poultry_Type_ID = "0";
        public string _Poultry_Type_Name = "";
        public string _Poultry_Impact_ID = "0";
        public string _Poultry_Impact_Name = "";
        public string _rpt_format;
        public string _rpt_file_name;
    }
}
