namespace BO
{
    /// <summary>
    /// One row of a master list: a code, its name and a second name where the list has one.
    /// </summary>
    public class Master_BO
    {
        public string _Code = "";
        public string _Name = "";
        public string _Name_One = "";
    }
}
