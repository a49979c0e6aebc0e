// Stand-in for Unity's bridge to Java and for the phone side behind it (Tencent login, the video
// ad, billing): a plain stand-in that answers as the phone's code would, through UnitySendMessage,
// which reaches the scene on the next frame. Billing always answers unpaid; only a test's own call
// to Phone.AnswerPaid makes it answer paid.
using System;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public void CallStatic(string methodName, params object[] args)
        {
            Phone.Call(methodName, (string)args[0]);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }

    public static class Phone
    {
        static bool paid;

        /// <summary>At start the phone's build stores its shop channel, when it has one.</summary>
        public static void Start(string market)
        {
            if (!string.IsNullOrEmpty(market)) PlayerPrefs.SetString("market", market);
        }

        /// <summary>For tests only: billing answers paid from now on.</summary>
        public static void AnswerPaid(bool value) { paid = value; }

        internal static void Call(string method, string json)
        {
            JsonNode args = JsonNode.Parse(json);
            if (method == "login")
            {
                JsonObject answer = new JsonObject { ["loginObj"] = (string)args["loginObj"], ["loginFun"] = (string)args["loginFun"], ["type"] = (int)args["type"], ["ret"] = 0 };
                UnitySendMessage((string)args["loginObj"], (string)args["loginFun"], answer.ToJsonString());
            }
            else if (method == "showVideo")
            {
                UnitySendMessage("LevelChooseMenu", "WatchMovieCallback", string.Empty);
            }
            else if (method == "pay")
            {
                args["orderId"] = paid ? Guid.NewGuid().ToString("N") : null;
                args["errmsg"] = paid ? null : "unpaid";
                UnitySendMessage("BillingAndroid", "PayCallback", args.ToJsonString());
            }
            else Debug.LogError("the phone has no method " + method);
        }

        static void UnitySendMessage(string objectName, string methodName, string message)
        {
            Frame.Post(() =>
            {
                GameObject target = GameObject.Find(objectName);
                if (target == null) Debug.LogError("UnitySendMessage: no object " + objectName);
                else target.SendMessage(methodName, message);
            });
        }
    }
}
