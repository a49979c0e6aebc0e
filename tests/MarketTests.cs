/*
 * Starts the game once per market channel and checks which channel-specific objects
 * GameObject.Find still finds. GameObject.Find returns only active objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MarketTests
{
    static bool Shown(string name) { return GameObject.Find(name) != null; }

    [Fact]
    public void EachChannelKeepsItsOwnButtons_AndTheManagerGoes()
    {
        Game.Start(market: "tencent");
        Game.Type("wait 0.1");
        // Tencent keeps sharing, drops the about and more-games parts, and removes the
        // MarketManager itself.
        Assert.Equal(new[] { true, true, false, false, false, false }, new[] { "ShareButton", "TBonusTip", "MoreGame", "AboutView", "About", "MarketManager" }.Select(Shown));

        Game.Start(market: "telecom");
        Game.Type("wait 0.1");
        Assert.Equal(new[] { false, false, true, true, true }, new[] { "ShareButton", "TBonusTip", "MoreGame", "AboutView", "About" }.Select(Shown));
        Assert.Equal(1f, Game.Alpha("Canvas/LevelChooseMenu/Panel/WatchBG"));

        Game.Start(market: "huawei");
        Game.Type("wait 0.1");
        Assert.Equal(0f, Game.Alpha("Canvas/LevelChooseMenu/Panel/WatchBG"));
        // Huawei hides the watch bar, so a click on its slider is reported as blocked.
        Assert.Contains("blocked", Game.Type("click Canvas/LevelChooseMenu/Panel/WatchBG/Slider"));
    }
}
