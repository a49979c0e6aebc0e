/*
 * Drives the level-choosing menu through typed commands and reads back what the saved values put
 * on screen. Each test starts the game on its own saved JSON and waits so tweens can finish. It
 * then checks the alpha, text or scale of named objects. The series test also writes PlayerPrefs
 * directly and reads TaskManager's static values.
 */
using System.Linq;
using AssemblyCSharp.ToTheFuture.Scripts;
using UnityEngine;
using Xunit;

public class LevelMenuTests
{
    const string Menu = "Canvas/LevelChooseMenu/";
    /// <summary>
    /// Saved values shared by three tests: level 7 with 300 exp, c1 finished with a record, c2
    /// unlocked with a record of 12.5, and nothing saved for c3.
    /// </summary>
    const string Saved = "{\"crystal\": 120, \"level\": 7, \"exp\": 300, \"c1_finished\": 1, \"c1_record\": 20.5, \"c2_locked\": 0, \"c2_record\": 12.5}";

    [Fact]
    public void StartShowsSavedCrystals_AndBadCommandsOnlyPrintErrors()
    {
        Game.Start(Saved);
        // Both bad commands must only print an error and let the run go on, so the third show
        // still lists the crystal count 120 from Saved.
        string shown = Game.Type("show Nowhere\ntap Canvas/LevelChooseMenu Nothing\nshow Canvas/LevelChooseMenu/Panel/GoldBG");
        Assert.Contains("error: no object Nowhere", shown);
        Assert.Contains("error: no method Nothing on Canvas/LevelChooseMenu", shown);
        Assert.Contains("Canvas/LevelChooseMenu/Panel/GoldBG/Text active=True scale=(1.00, 1.00, 1.00) text=\"120\"", shown);
    }

    [Fact]
    public void ClassicItemsShowLockAndRecord_TabsSwitchLists_LevelBarReadsSaved()
    {
        Game.Start(Saved);
        Game.Type("wait 1");
        // The lock follows the saved keys: c1 is finished and c2 has c2_locked 0, so neither shows
        // a lock, while c3 has no key and stays locked.
        Assert.Equal(new[] { 0f, 0f, 1f }, new[] { "c1", "c2", "c3" }.Select(id => Game.Alpha(Menu + "Panel/OriLevelList/" + id + "_Level/Lock")));
        // A finished level shows only the passing line; its saved 20.5 record is not printed.
        Assert.Equal(LanguageManager.have_passing + "\n", Game.Text(Menu + "Panel/OriLevelList/c1_Level/GoldBG/Text (1)"));
        Assert.Equal(LanguageManager.no_passing + "\n" + LanguageManager.best_record + ":12.5" + LanguageManager.Meter, Game.Text(Menu + "Panel/OriLevelList/c2_Level/GoldBG/Text (1)"));
        Assert.Equal(LanguageManager.no_passing + "\n" + LanguageManager.no_record, Game.Text(Menu + "Panel/OriLevelList/c3_Level/GoldBG/Text (1)"));
        Assert.Equal("7", Game.Text(Menu + "Panel/LevelBG/Level"));
        // 1000 is the exp step of level 7 by the series checked below: 3850 minus 2850.
        Assert.Equal("300/1000", Game.Text(Menu + "Panel/LevelBG/Slider/Text"));

        Game.Type("tap Canvas/LevelChooseMenu ChangeToCreateLevelPanel\nwait 1");
        Assert.Equal(new[] { 0f, 1f, 0f }, new[] { "OriLevelList", "CreateList", "BonusList" }.Select(list => Game.Alpha(Menu + "Panel/" + list)));
        // The chosen tab is marked by a 1.2 scale, and the other tab is back at 1.
        Assert.Equal(1.2f, GameObject.Find(Menu + "Panel/CreateMode").transform.localScale.x);
        Assert.Equal(1f, GameObject.Find(Menu + "Panel/NormalMode").transform.localScale.x);
        Assert.Equal(Vector3.one, GameObject.Find(Menu + "Panel/CreateList/k3_Level").transform.localScale);

        Game.Type("tap Canvas/LevelChooseMenu ChangeToBonusLevelPanel");
        Assert.Equal(new[] { 0f, 0f, 1f }, new[] { "OriLevelList", "CreateList", "BonusList" }.Select(list => Game.Alpha(Menu + "Panel/" + list)));
    }

    [Fact]
    public void SkillViewShowsExpToNextSkill_PanelsOpenAndCloseWithCounts()
    {
        Game.Start(Saved);
        Game.Type("tap Canvas/LevelChooseMenu OpenLevelSkillView\nwait 0.5");
        // 3150 is the exp left to level 10, where level / 5 gives a second skill: 700 left of
        // level 7's 1000, plus 1150 for level 8 and 1300 for level 9.
        Assert.Equal(string.Format(LanguageManager.next_exp_unlock, 3150), Game.Text(Menu + "LevelSkillView/LevelSkillPanel/ExpTip"));
        Assert.Equal(1f, Game.Alpha(Menu + "LevelSkillView"));
        Game.Type("tap Canvas/LevelChooseMenu CloseLevelSkillView\nwait 0.5");
        Assert.Equal(0f, Game.Alpha(Menu + "LevelSkillView"));
        Assert.Equal(Vector3.zero, GameObject.Find(Menu + "LevelSkillView/LevelSkillPanel").transform.localScale);

        Game.Type("tap Canvas/LevelChooseMenu OpenAchievementView\ntap Canvas/LevelChooseMenu OpenEveryDayTaskView\nwait 0.5");
        Assert.Equal(new[] { 1f, 1f }, new[] { "AchievementView", "EveryDayTaskView" }.Select(v => Game.Alpha(Menu + v)));
        Assert.Equal("0/3", Game.Text(Menu + "AchievementView/AchievementPanel/TaskBG/Slider/Text"));
        Assert.Equal("0/2", Game.Text(Menu + "EveryDayTaskView/EveryDayTaskPanel/EverydayTaskBG/Slider/Text"));
        Game.Type("tap Canvas/LevelChooseMenu CloseAchievementView\ntap Canvas/LevelChooseMenu CloseEveryDayTaskView\nwait 0.5");
        Assert.Equal(new[] { 0f, 0f }, new[] { "AchievementView", "EveryDayTaskView" }.Select(v => Game.Alpha(Menu + v)));
    }

    [Fact]
    public void ExpToNextLevel_IsTheStepOfTheSkillSeries_AndSkillsStopAtFive()
    {
        for (int level = 1; level < 40; level++)
        {
            PlayerPrefs.SetInt(Constants.player_level, level);
            // Each step is S(level) - S(level - 1), with S(n) = (200 + 150(n - 1))n / 2; level 1
            // gives 100 - 0 = 100, and level 7 gives 3850 - 2850 = 1000.
            int total = (200 + 150 * (level - 1)) * level / 2 - (200 + 150 * (level - 2)) * (level - 1) / 2;
            Assert.Equal(total, TaskManager.CurrentLevelUpNeedExp);
            Assert.Equal(System.Math.Min(level / 5, 5), TaskManager.skillcount);
        }

        Game.Start("{\"level\": 31}");
        Game.Type("tap Canvas/LevelChooseMenu OpenLevelSkillView\nwait 0.1");
        // At level 31 all five skills are reached, so no next-skill tip is shown.
        Assert.Equal(string.Empty, Game.Text(Menu + "LevelSkillView/LevelSkillPanel/ExpTip"));
    }

    [Fact]
    public void DescriptionPlaysOnFirstStartOnly()
    {
        // The default "{}" save counts as a first start, so the one-time description view appears.
        Game.Start();
        Game.Type("wait 1");
        Assert.Equal(1f, Game.Alpha("DescOnceView"));
        Game.Type("wait 3");
        Assert.Null(GameObject.Find("DescOnceView"));
        // Restart keeps the same prefs file, so the description must not come back.
        Game.Restart();
        Game.Type("wait 0.1");
        Assert.Null(GameObject.Find("DescOnceView"));
    }
}
