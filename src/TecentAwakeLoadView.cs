/*
 * Login panel that asks the Android side to log in with one of two login types from Constants.
 * AndroidLogin serializes a TencentLogin carrying the callback object and method names, and sends
 * it only on Android. LoginCallback parses the JSON reply, shows the success message when ret is 0
 * and the failure message otherwise, and destroys the panel.
 */
using UnityEngine;
using AssemblyCSharp.ToTheFuture.Scripts;
using AssemblyCSharp.ToTheFuture.Scripts.Utility;
using VelnoLia.TunnelRush;

public class TecentAwakeLoadView:MonoBehaviour{

    public static TecentAwakeLoadView instance;

    

    void Awake()
    {
        instance = this;
    }

    public void QQLogin()
    {
        MyDebug.print("QQLogin");
        AndroidLogin(Constants.login_type_qq);
    }

    public void WexinLogin()
    {
        MyDebug.print("WexinLogin");
        AndroidLogin(Constants.login_type_weixin);
    }

    public void LoginCallback(string json)
    {

        MyDebug.print("LoginCallback : " + json);
        TencentLogin tencentLogin = JsonUtility.FromJson<TencentLogin>(json);
        GameManager.ShowInfo(tencentLogin.ret == 0 ? LanguageManager.login_success : LanguageManager.login_failed);
        // The panel is removed after any reply, whether the login succeeded or failed.
        DestroyImmediate(gameObject);
    }

    void AndroidLogin(int type)
    {
        TencentLogin tencentLogin = new TencentLogin();
        tencentLogin.loginObj = Constants.login_callback_obj;
        tencentLogin.loginFun = Constants.login_callback_fun;
        tencentLogin.type = type;
        // On other platforms nothing is sent, so no callback arrives and the panel stays.
        if(Application.platform == RuntimePlatform.Android)
        {
            BillingAndroid.CallAndroid("login", JsonUtility.ToJson(tencentLogin));
        }
        
    }

    void IosLogin(int type)
    {

    }
}
