/*
 * Holds five string fields for a task view, all starting empty.
 */
namespace BO
{
    public class LT_Task_View_BO
    {
        public string _td = "";
        public string _tm = "";
        public string _fm = "";
        public string _fd = "";
        public string _st = "";
    }
}
