/*
 * A reply's outcome, made of a success flag and its message.
 */
namespace BO
{
    public class Result_BO
    {
        public bool _Result;
        public string _Message = "";
    }
}
