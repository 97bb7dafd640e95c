/*
 * A report reply holding a success flag, a message and the file's bytes.
 */
namespace BO
{
    public class Report_BO
    {
        public bool _res_status;
        public string _res_message = "";
        public byte[] _File_Byte;
    }
}
