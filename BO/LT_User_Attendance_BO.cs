/*
 * Holds seven string auto-properties for an attendance row, each null until assigned, so readers
 * must allow for null.
 */
namespace BO
{
    public class LT_User_Attendance_BO
    {
        public string _i { get; set; }
        public string _o { get; set; }
        public string _dt { get; set; }
        public string _dnm { get; set; }
        public string _dur { get; set; }
        public string _ia { get; set; }
        public string _oa { get; set; }
    }
}
