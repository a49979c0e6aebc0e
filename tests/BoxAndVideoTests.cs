/*
 * Checks the two timed rewards on the level-choose panel: the video bonus, which is ready at first
 * start and then counts down, and the box bonus, which counts down from five minutes and pays only
 * at zero. Typed steps name an object and a handler to tap, or a time to wait.
 */
using AssemblyCSharp.ToTheFuture.Scripts;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BoxAndVideoTests
{
    const string Panel = "Canvas/LevelChooseMenu/Panel/";

    [Fact]
    public void VideoIsReadyAtFirstStart_WatchingPaysOnceAndRestartsTheCountdown()
    {
        Game.Start("{\"crystal\": 5}");
        Game.Type("wait 0.1");
        Assert.Equal(1f, Game.Get<Slider>(Panel + "WatchBG/Slider").value);
        Assert.Equal(LanguageManager.watch_movie_bonus, Game.Text(Panel + "WatchBG/Slider/Text"));

        Game.Type("tap Canvas/LevelChooseMenu ClickToWatchMovie\nwait 0.5");
        Assert.Equal(5 + Constants.watch_movie_bonus, Game.Crystal);
        Assert.Equal((5 + Constants.watch_movie_bonus).ToString(), Game.Text(Panel + "GoldBG/Text"));
        Assert.Equal(string.Format(LanguageManager.watch_movie_ok_title, Constants.watch_movie_bonus), Game.Text("Canvas/InfoPopup/Text"));
        Assert.Equal(1f, Game.Alpha("InfoPopup"));
        // Half a second into a ten-minute countdown the text rounds down to 9:59.
        Assert.Equal(LanguageManager.rest_timer + " 9:59", Game.Text(Panel + "WatchBG/Slider/Text"));

        // A second tap while the countdown runs pays nothing, and three seconds later the popup
        // has faded to alpha 0.
        Game.Type("tap Canvas/LevelChooseMenu ClickToWatchMovie\nwait 3");
        Assert.Equal(5 + Constants.watch_movie_bonus, Game.Crystal);
        Assert.Equal(0f, Game.Alpha("InfoPopup"));
    }

    [Fact]
    public void BoxCountsDown_PaysOnlyAtZero_ThenCountsDownAgain()
    {
        Game.Start();
        Game.Type("wait 0.1");
        Assert.Equal(LanguageManager.rest_timer + " 4:59", Game.Text(Panel + "BonusBG/Slider/Text"));
        // At 0.1 s the box shows 4:59; 60 s later it shows 3:59 and the early tap pays nothing;
        // 240 s after that, past 300 s, it shows the ready text.
        Game.Type("wait 60\ntap Canvas/LevelChooseMenu ClickGetBoxBonus\nwait 0.1");
        Assert.Equal(LanguageManager.rest_timer + " 3:59", Game.Text(Panel + "BonusBG/Slider/Text"));
        Assert.Equal(0, Game.Crystal);

        Game.Type("wait 240");
        Assert.Equal(LanguageManager.box_bonus, Game.Text(Panel + "BonusBG/Slider/Text"));
        Game.Type("tap Canvas/LevelChooseMenu ClickGetBoxBonus\nwait 0.5");
        Assert.Equal(Constants.box_bonus, Game.Crystal);
        Assert.Equal(Constants.box_bonus.ToString(), Game.Text(Panel + "GoldBG/Text"));
        Assert.Equal(1f, Game.Alpha("TodayLoginBonusView"));
        Assert.Equal(LanguageManager.rest_timer + " 4:59", Game.Text(Panel + "BonusBG/Slider/Text"));
    }

    [Fact]
    public void OffAndroidThePhoneIsNotCalled()
    {
        Game.Start();
        // The platform is changed after start, so the tap handler sees a desktop platform and must
        // pay nothing.
        Application.platform = RuntimePlatform.LinuxPlayer;
        Game.Type("tap Canvas/LevelChooseMenu ClickToWatchMovie\nwait 0.5");
        Assert.Equal(0, Game.Crystal);
    }
}
