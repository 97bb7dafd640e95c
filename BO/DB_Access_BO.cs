namespace BO
{
    /// <summary>
    /// Base of the BOs that are saved through the service: who entered it, the company and the
    /// operation.
    /// </summary>
    public class DB_Access_BO
    {
        public string _entry_by = "";
        public string _c_code = "";
        public int _op;
    }
}
