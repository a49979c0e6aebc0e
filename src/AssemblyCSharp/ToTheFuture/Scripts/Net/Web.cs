/*
 * Sends JSON bodies by POST to the four addresses ApiHelper gives, through the single shared
 * Instance. Each public method only builds the coroutine, and nothing is sent until a caller runs
 * it, for example with StartCoroutine. On success the reply text is parsed with JsonUtility into
 * the result type and passed to the callback; on failure the error is logged and the callback is
 * skipped.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

namespace AssemblyCSharp.ToTheFuture.Scripts.Net
{
    /// <summary>
    /// 网络请求：把 JSON 发到 ApiHelper 给出的地址，在协程中等待，回调解析后的结果。
    /// A request that fails calls nothing back.
    /// </summary>
    public class Web
    {
        public static readonly Web Instance = new Web();

        readonly ApiHelper api = new ApiHelper();

        public IEnumerator AddOrUpdateUser(string js, Action<UpdateUserResult> action)
        {
            return Post(api.GetAddOrUpdateUserUrl(), js, action);
        }

        public IEnumerator UpdateRank(string js, Action<UpdateUserResult> action)
        {
            return Post(api.GetUpdateRankUrl(), js, action);
        }

        public IEnumerator GetRankList(string js, Action<RankListResult> action)
        {
            return Post(api.GetRankListUrl(), js, action);
        }

        public IEnumerator GetYourRank(string js, Action<YourRankResult> action)
        {
            return Post(api.GetYourRankUrl(), js, action);
        }

        IEnumerator Post<T>(string url, string js, Action<T> action)
        {
            UnityWebRequest request = UnityWebRequest.Post(url, js, "application/json");
            yield return request.SendWebRequest();
            if (request.result != UnityWebRequest.Result.Success)
            {
                MyDebug.print(url + " : " + request.error);
                yield break;
            }
            action(JsonUtility.FromJson<T>(request.downloadHandler.text));
        }
    }
}
