// Test helper: starts the game as the example does, on its own PlayerPrefs file, and types its commands.
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    public static string prefs;

    /// <summary>A first start with these saved values (JSON); the leaderboard server is the one at server.</summary>
    public static void Start(string saved = "{}", string market = null, string server = "http://127.0.0.1:9/")
    {
        prefs = Path.GetTempFileName();
        File.WriteAllText(prefs, saved);
        NetConfig.server = server;
        NetManager.user_id = string.Empty;
        Phone.AnswerPaid(false);
        Input.acceleration = Vector3.zero;
        Program.Start(prefs, market);
    }

    /// <summary>The app is closed and opened again on the same saved values.</summary>
    public static void Restart()
    {
        PlayerPrefs.Save();
        NetManager.user_id = string.Empty;
        Program.Start(prefs, null);
    }

    public static string Type(string commands)
    {
        StringWriter output = new StringWriter();
        foreach (string line in commands.Split('\n')) Program.Execute(line, output);
        return output.ToString();
    }

    public static T Get<T>(string path) { return GameObject.Find(path).GetComponent<T>(); }
    public static string Text(string path) { return Get<Text>(path).text; }
    public static float Alpha(string path) { return Get<CanvasGroup>(path).alpha; }
    public static int Crystal { get { return PlayerPrefs.GetInt("crystal"); } }
}
