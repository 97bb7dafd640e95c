/*
 * Holds one entry of LT_Visit_BO._list_inside_bo as thirteen string auto-properties, each null
 * until assigned. It pairs category, type and flock ids with their names and carries the remaining
 * figures as text.
 */
namespace BO
{
    public class LT_Visit_Inside_BO
    {
        public string _cat_id { get; set; }
        public string _cat_name { get; set; }
        public string _type_id { get; set; }
        public string _type_name { get; set; }
        public string _flock_id { get; set; }
        public string _flock_name { get; set; }
        public string _placement_size { get; set; }
        public string _curr_fs { get; set; }
        public string _avg_days { get; set; }
        public string _avg_wt { get; set; }
        public string _egg_coll { get; set; }
        public string _mor7 { get; set; }
        public string _total_mor { get; set; }
    }
}
