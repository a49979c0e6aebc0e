/*
 * Runs the game against a local RankServer, one per test instance, and checks the online
 * leaderboard view. Scores are sent straight through NetManager under chosen user ids. The view is
 * then tapped between modes, and the rows, the player's own rank, the monthly crystal bonus and
 * the validate-code address are read back.
 */
using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using AssemblyCSharp.ToTheFuture.Scripts;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RankTests : IDisposable
{
    const string Panel = "Canvas/OutlineRankView/OnlineRankPanel/";
    readonly RankServer.Server server;
    readonly string address;

    public RankTests()
    {
        // Binding to port 0 lets the system choose a free port; the probe is stopped at once so
        // the server can take that port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        server = new RankServer.Server(port);
        server.Start();
        address = "http://127.0.0.1:" + port + "/";
    }

    public void Dispose() { server.Stop(); }

    static void Score(string user, string mode, string score)
    {
        NetManager.user_id = user;
        NetManager.instance.AddOrUpdateUserRank(mode, score, () => { });
        // The wait lets the request reach the server before the next score or tap.
        Game.Type("wait 0.2");
    }

    static string[] Rows()
    {
        // Each row is one Text under Content, so an empty board gives an empty array.
        return Array.ConvertAll(GameObject.Find(Panel + "Scroll View/Viewport/Content").GetComponentsInChildren<Text>(), t => t.text);
    }

    [Fact]
    public void PlayerGetsAnId_AndSeesTheBoardBestFirstWithOwnRank()
    {
        Game.Start(server: address);
        Game.Type("wait 0.5");
        string me = PlayerPrefs.GetString("_id");
        // The first start creates a 32-character id and saves it as _id.
        Assert.Equal(32, me.Length);
        Score("aaaaaaaa-first", Constants.online_rank_model[0], "120.5");
        Score("zzzzzzzz-zero", Constants.online_rank_model[0], "0");
        Score(me, Constants.online_rank_model[0], "80");
        Score("bbbbbbbb-other-mode", Constants.online_rank_model[1], "300");
        NetManager.user_id = me;

        Game.Type("tap Canvas/OutlineRankView Show\nwait 2");
        // Rows run best first and show only the first eight characters of the id; the zero score
        // and the other mode's score are left out.
        Assert.Equal(new[] { "1  aaaaaaaa  120.5", "2  " + me.Substring(0, 8) + "  80" }, Rows());
        Assert.Equal(LanguageManager.your_rank + " 2", Game.Text(Panel + "YourRank"));

        Game.Type("tap Canvas/OutlineRankView ChangeToMode1\nwait 2");
        Assert.Equal(new[] { "1  bbbbbbbb  300" }, Rows());
        Assert.Equal(LanguageManager.your_rank + " " + LanguageManager.no_record, Game.Text(Panel + "YourRank"));

        CultureInfo culture = CultureInfo.CurrentCulture;
        // Under de-DE the score prints with a comma, so formatting follows the current culture;
        // the finally restores it for the tests that follow.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Game.Type("tap Canvas/OutlineRankView ChangeToMode0\nwait 2");
            Assert.Equal("1  aaaaaaaa  120,5", Rows()[0]);
        }
        finally { CultureInfo.CurrentCulture = culture; }
    }

    [Fact]
    public void TopTwentyInTheEndlessModeGetsTheBonusOnceAMonth()
    {
        Game.Start("{\"crystal\": 1, \"_id\": \"me-player-1\"}", server: address);
        Game.Type("wait 0.1");
        Score("me-player-1", Constants.online_rank_model[3], "50");
        Game.Type("tap Canvas/OutlineRankView Show\ntap Canvas/OutlineRankView ChangeToMode3\nwait 2");
        // The fresh server holds only this score, so the player is in the top twenty and gets
        // rank_bonus once.
        Assert.Equal(1 + Constants.rank_bonus, Game.Crystal);
        Game.Type("tap Canvas/OutlineRankView ChangeToMode3\nwait 2");
        Assert.Equal(1 + Constants.rank_bonus, Game.Crystal);

        // Moving the last bonus time a month back lets the next switch pay again.
        PlayerPrefs.SetString(Constants.last_endless_bonus, DateTime.Now.AddMonths(-1).Ticks.ToString());
        Game.Type("tap Canvas/OutlineRankView ChangeToMode3\nwait 2");
        Assert.Equal(1 + 2 * Constants.rank_bonus, Game.Crystal);
    }

    [Fact]
    public void WithTheServerDownTheViewStaysLoading()
    {
        // With no server argument the default port 9 address is used, and no answer comes back.
        Game.Start("{\"_id\": \"me-player-1\"}");
        Game.Type("wait 0.1\ntap Canvas/OutlineRankView Show\nwait 2");
        Assert.Equal(LanguageManager.your_rank + " " + LanguageManager.being_getting, Game.Text(Panel + "YourRank"));
        Assert.Empty(Rows());
    }

    [Fact]
    public void ValidateCodeAddressFollowsTheSavedRegion()
    {
        NetConfig.server = address;
        ApiHelper api = new ApiHelper();
        api.SetAdcode("110105");
        // The path segment follows the saved adcode, read again on each call, since later
        // PlayerPrefs writes alone change the result.
        Assert.Equal(address + "north/v1/validatecode/", api.GetValidateCodeUrl());
        PlayerPrefs.SetString("adcode", "32");
        Assert.Equal(address + "east/v1/validatecode/", api.GetValidateCodeUrl());
        PlayerPrefs.SetString("adcode", "99");
        Assert.Equal(address + "south/v1/validatecode/", api.GetValidateCodeUrl());
    }
}
