using System;

namespace AssemblyCSharp.ToTheFuture.Scripts.Net
{
    /// <summary>
    /// Fields keep the server's names, because JsonUtility maps the JSON to them by name.
    /// </summary>
    [Serializable]
    public class RankParam
    {
        public string packageName;
        public string userId;
        public string model;
        public string score;
    }

    [Serializable]
    public class UpdateUserResult
    {
        public const int STATUS_OK = 0;

        public int status;
        public string message;
        public string _id;
    }

    /// <summary>
    /// Best first: id and score alternating, each in double quotes.
    /// </summary>
    [Serializable]
    public class RankListResult
    {
        public int status;
        public string[] RankListArray = new string[0];
    }

    /// <summary>
    /// "0" when the user has no rank.
    /// </summary>
    [Serializable]
    public class YourRankResult
    {
        public int status;
        public string rank = "0";
    }
}
