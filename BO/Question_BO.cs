/*
 * Carries one record in public fields that callers read and write directly; the class has no
 * methods.
 */
namespace BO
{
    public class Question_BO
    {
        public string _bid="";
        public string _qid = "";
        public string _ques = "";
        public string _ans = "";
        public string _ans_id = "";
        public string _g_ans_id = "";
        public string _g_ans = "";
        /// <summary>
        /// From here on most fields default to the text "0", not to empty; _dist defaults to empty
        /// and _img_byte to null.
        /// </summary>
        public string _is_pn = "0";
        public string _st = "0";
        public string _img = "0";
        public string _ddl = "0";
        public string _uid = "0";
        public string _is_fnd = "0";
        public string _dist = "";
        public string _op = "0";
        public byte[] _img_byte = null;
        public Question_BO() { }
    }
}
