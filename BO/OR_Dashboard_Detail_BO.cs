/*
 * Holds a dashboard row as nine strings that start empty and a bool, _ha, that starts false. _per
 * is stored, not computed from the other fields.
 */
namespace BO
{
    public class OR_Dashboard_Detail_BO
    {
        public string _id = "";
        public string _nm = "";
        public string _dg = "";
        public string _loc = "";
        public string _mob = "";
        public string _sal = "";
        public string _tar = "";
        public string _col = "";
        public string _per = "";
        public bool _ha = false;
    }
}
