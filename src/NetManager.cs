using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp.ToTheFuture.Scripts.Net;
using AssemblyCSharp.ToTheFuture.Scripts;
using System;
/// <summary>
/// Talks to a ranking web service through Web.Instance coroutines and keeps the results in static
/// fields. Start registers the device once and saves the returned id under the PlayerPrefs key
/// "_id"; Update copies that id into user_id. Each request method returns silently, without calling
/// its callback, while user_id is still empty. AddOrUpdateUserRank posts a score, GetRankList fills
/// RankList and BestPlayer, and GetYourRank sets your_rank, each invoking the given action from the
/// response callback (AddOrUpdateUserRank only on success).
/// </summary>
public class NetManager : MonoBehaviour
{
    public static NetManager instance;
    /// <summary>
    /// Empty until registration has stored an id and Update has copied it.
    /// </summary>
    public static string user_id = string.Empty;
    /// <summary>
    /// 0 means no rank was obtained.
    /// </summary>
    public static int your_rank = 0;
    /// <summary>
    /// Null until the first GetRankList response arrives.
    /// </summary>
    public static List<PlayerData> RankList;
    public static PlayerData BestPlayer = new PlayerData();
   


    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 首次启动时注册用户，保存服务器给的 id
    /// </summary>
    void Start()
    {
        // Registration runs only when no id is saved; a failed response saves nothing, so
        // registration is tried again on the next launch.
        if (PlayerPrefs.GetString("_id", string.Empty) == string.Empty)
        {
            RankParam rp = new RankParam();
            rp.packageName = "com.prireria.game.space";
            StartCoroutine(Web.Instance.AddOrUpdateUser(JsonUtility.ToJson(rp), (UpdateUserResult uu) =>
            {
                if (uu.status == UpdateUserResult.STATUS_OK) PlayerPrefs.SetString("_id", uu._id);
            }));
        }
    }

    void Update()
    {
        // Registration completes asynchronously, so the saved id is polled every frame until it
        // appears.
        if (user_id == string.Empty)
        {
            user_id = PlayerPrefs.GetString("_id", string.Empty);
        }
    }

    /// <summary>
    /// 添加或更新用户得分情况
    /// </summary>
    public void AddOrUpdateUserRank(string mode, string score, System.Action action)
    {

        // Without an id, no request is sent and action is never invoked.
        if (user_id == string.Empty)
        {

            return;
        }

        RankParam rp = new RankParam();
        rp.packageName = "com.prireria.game.space";
        rp.userId = user_id;
        MyDebug.print("AddOrUpdateUserRank userid is " + rp.userId);
        rp.model = mode;
        rp.score = score;
        string js = JsonUtility.ToJson(rp);
        MyDebug.print("add or update js data = " + js);

        StartCoroutine(Web.Instance.UpdateRank(js,
            (UpdateUserResult uu) =>
            {

                Debug.Log(uu.message);
                if (uu.status == UpdateUserResult.STATUS_OK)
                {

                    // action runs only when the server reports STATUS_OK.
                    action.Invoke();

                }
                else
                {
                    Debug.Log("增添数据失败");
                }



            }));
    }


    /// <summary>
    /// 获取排行榜列表
    /// </summary>
    /// <param name="action">完成时的回调</param>
    public void GetRankList(string model, System.Action action)
    {

        if (user_id == string.Empty)
        {
            return;
        }

        RankParam rp = new RankParam();
        rp.packageName = "com.prireria.game.space";
        rp.model = model;
        string js = JsonUtility.ToJson(rp);
        StartCoroutine(Web.Instance.GetRankList(js,
            (RankListResult rl) =>
            {

            BestPlayer = new PlayerData();

            // The response counts as a list only if it is non-empty and its first entry contains
            // at least one double-quote character.
            if (rl.RankListArray.Length>0&& rl.RankListArray[0].ToString().Split('"').Length>=2)
            {

                RankList = new List<PlayerData>();
                PlayerData play = new PlayerData();

                // Entries alternate between id and score: entry i holds the id and entry i + 1
                // holds the score, each read as the text after the first double quote. For
                // example, four entries give two players.
                for (int i = 0; i < rl.RankListArray.Length; i += 2)
                    {

                        play.Player_Id= rl.RankListArray[i].ToString().Split('"')[1];
                        // The server writes scores with a decimal point, whatever the device's
                        // locale. float.Parse throws on text it cannot read, and then action is
                        // not called.
                        play.Score = float.Parse(rl.RankListArray[i + 1].Split('"')[1], System.Globalization.CultureInfo.InvariantCulture);
                        RankList.Add(play);
                        // A fresh object is created for each pair, so every list element is
                        // distinct.
                        play = new PlayerData();

                    }

                    // The first pair in the array becomes BestPlayer; no sorting happens here.
                    BestPlayer = RankList[0];

                    action.Invoke();

                
            }else
            {

                // An empty response still invokes action, leaving an empty RankList and a default
                // BestPlayer.
                RankList = new List<PlayerData>();
                Debug.Log("获取到的排行榜为空");
                action.Invoke();

            }


            }));
    }

    /// <summary>
    /// 获取你自己的排名
    /// </summary>
    /// <param name="action">完成时的回调</param>
    public void GetYourRank(string model,System.Action action)
    {

        if (user_id == string.Empty)
        {
            return;
        }

        RankParam rp = new RankParam();
        rp.packageName = "com.prireria.game.space";
        rp.userId = user_id;
        rp.model = model;
        string js = JsonUtility.ToJson(rp);

        StartCoroutine(Web.Instance.GetYourRank(js,
            (YourRankResult rl) =>
            {
                Debug.Log(rl.rank);
                // The rank arrives as text; a value of 0 is treated as failure, and text that is
                // not an integer makes int.Parse throw, so action is not called.
                if (int.Parse(rl.rank) != 0)
                {
                    your_rank = int.Parse(rl.rank);

                    

                }else
                {
                    your_rank = 0;
                    Debug.Log("获取你的排名失败");

                }
                // Reached on both branches, so callers are notified even when the rank is 0.
                action.Invoke();

            }));
    }


   

  
    


}
