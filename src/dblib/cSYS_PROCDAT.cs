/*
 * Carries a procedure row's message id and text, empty by default.
 */
namespace dblib
{
    public class cSYS_PROCDAT
    {
        public string MsgId = "";
        public string PROC_TEXT = "";
    }
}
