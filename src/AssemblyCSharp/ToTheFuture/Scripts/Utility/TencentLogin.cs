/*
 * Field-only message classes; TencentLogin is turned to and from JSON with JsonUtility, and a ret
 * of 0 marks a successful login.
 */
namespace AssemblyCSharp.ToTheFuture.Scripts.Utility
{
    public class TencentLogin
    {
        public string loginObj;
        public string loginFun;
        public int type;
        public int ret;
    }

    public class TencentShare
    {
        public string obj;
        public string fun;
        public string imgPath;
        public string title;
        public string desc;
        public int ret;
    }
}
