/*
 * Checks the achievement list in the level-choose menu: each cell's texts, the one-time crystal
 * bonus paid when a stored counter reaches its target, and achievements that follow the saved
 * crystals and level records. Each test starts the game from saved values written as JSON, moves
 * time on with typed wait steps, and reads texts and crystals by scene path.
 */
using AssemblyCSharp.ToTheFuture.Scripts;
using UnityEngine;
using Xunit;

public class AchievementTests
{
    const string List = "Canvas/LevelChooseMenu/AchievementView/AchievementPanel/List/";

    [Fact]
    public void EachCellShowsItsNameAndDescription()
    {
        Game.Start();
        // Cells are named after the achievement scripts and share their index with the name and
        // description tables.
        for (int i = 0; i < Constants.achievement_tasks_scripts_names.Length; i++)
        {
            string cell = List + Constants.achievement_tasks_scripts_names[i];
            Assert.Equal(LanguageManager.achievement_names[i], Game.Text(cell + "/Name"));
            Assert.Equal(LanguageManager.achievement_desc[i], Game.Text(cell + "/Desc"));
            Assert.Equal(LanguageManager.task_states[0], Game.Text(cell + "/State"));
        }
    }

    [Fact]
    public void PassingTheTargetPaysOnce_AndStaysFinishedAfterRestart()
    {
        Game.Start("{\"crystal\": 10, \"ach_unbeated\": 49.0}");
        Game.Type("wait 0.1");
        Assert.Equal(10, Game.Crystal);
        // The saved 49.0 plus this 1 completes Unbeated, so within half a second 10 crystals
        // become 10 plus the bonus.
        Game.Get<Achievement>(List + "Unbeated").AddStoreData(1);
        Game.Type("wait 0.5");
        Assert.Equal(10 + Constants.achievement_bonus, Game.Crystal);
        Assert.Equal((10 + Constants.achievement_bonus).ToString(), Game.Text("Canvas/LevelChooseMenu/Panel/GoldBG/Text"));
        Assert.Equal("1/3", Game.Text("Canvas/LevelChooseMenu/Panel/TaskBG/Slider/Text"));
        Assert.Equal(string.Format(LanguageManager.CongratulateFinishAchievement, LanguageManager.achievement_names[1], Constants.achievement_bonus), Game.Text("Canvas/InfoPopup/Text"));
        Assert.Equal(LanguageManager.task_states[1], Game.Text(List + "Unbeated/State"));

        // After the restart the crystals still hold only one bonus, so the finished state is read
        // back from the saved values and not paid a second time.
        Game.Restart();
        Game.Type("wait 1");
        Assert.Equal(10 + Constants.achievement_bonus, Game.Crystal);
        Assert.Equal(LanguageManager.task_states[1], Game.Text(List + "Unbeated/State"));
        Assert.Equal("1/3", Game.Text("Canvas/LevelChooseMenu/Panel/TaskBG/Slider/Text"));
    }

    [Fact]
    public void CrystalKingFollowsTheSavedCrystals()
    {
        Game.Start("{\"crystal\": 998}");
        Game.Type("wait 0.1");
        Assert.Equal(998, Game.Crystal);
        // A change to the saved value is noticed while the game runs: 998 pays nothing, 999 adds
        // the bonus.
        PlayerPrefs.SetInt("crystal", 999);
        Game.Type("wait 0.1");
        Assert.Equal(999 + Constants.achievement_bonus, Game.Crystal);
    }

    [Fact]
    public void RageGuyNeedsEveryClassicAndCreativeLevelUnlockedWithARecord()
    {
        string levels = "";
        foreach (string id in new[] { "c1", "c2", "c3", "k1", "k2", "k3" }) levels += ", \"" + id + "_locked\": 0, \"" + id + "_record\": 3.0";
        // Only k3's record is 0.0, which counts as no record; once it is set to 2 at run time,
        // RageGuy completes.
        Game.Start("{\"crystal\": 0" + levels.Replace("\"k3_record\": 3.0", "\"k3_record\": 0.0") + "}");
        Game.Type("wait 0.1");
        Assert.Equal(0, Game.Crystal);
        PlayerPrefs.SetFloat("k3_record", 2f);
        Game.Type("wait 0.1");
        Assert.Equal(Constants.achievement_bonus, Game.Crystal);
        Assert.Equal(LanguageManager.task_states[1], Game.Text(List + "RageGuy/State"));
    }
}
