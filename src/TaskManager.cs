/*
 * Derives level, experience and skill count from PlayerPrefs on each read, and binds the
 * achievement and daily-task cells found in the scene. Awake must run before Start and the
 * counters, because they index the static cell arrays it fills. Cell i is paired with key i of the
 * matching Constants array.
 */
using System;
using UnityEngine;
using AssemblyCSharp.ToTheFuture.Scripts;

/// <summary>
/// 等级、经验、技能与任务（成就、每日任务）的存档状态
/// </summary>
public class TaskManager : MonoBehaviour
{
    public static TaskManager instance;

    public static TaskCell[] achievement;
    public static TaskCell[] everyday_task;

    public static int level { get { return PlayerPrefs.GetInt(Constants.player_level, 1); } }
    public static int exp { get { return PlayerPrefs.GetInt(Constants.player_exp, 0); } }

    //升到下一级所需经验：100, 250, 400 ...
    public static int CurrentLevelUpNeedExp { get { return 100 + 150 * (level - 1); } }

    //每 5 级解锁一个技能，最多 5 个
    public static int skillcount { get { return Math.Min(level / 5, 5); } }

    public static int FinishedAchievementsCount
    {
        get { return Array.FindAll(Constants.achievement_finished, key => PlayerPrefs.GetInt(key, 0) == 1).Length; }
    }

    public static int FinishedEverydayTaskCount
    {
        // Counts cell flags rather than saved keys, so it reflects the state from the last
        // RefreshRunningState.
        get { return Array.FindAll(everyday_task, cell => cell.ActiveState).Length; }
    }

    void Awake()
    {
        instance = this;
        Transform menu = GameObject.Find("Canvas").transform.Find("LevelChooseMenu");
        achievement = menu.Find("AchievementView/AchievementPanel/List").GetComponentsInChildren<TaskCell>();
        everyday_task = menu.Find("EveryDayTaskView/EveryDayTaskPanel/List").GetComponentsInChildren<TaskCell>();
    }

    void Start()
    {
        RefreshRunningState();
    }

    public void RecordFinishAchieve(int index)
    {
        PlayerPrefs.SetInt(Constants.achievement_finished[index], 1);
    }

    public void RefreshRunningState()
    {
        // The loop bounds come from the scene's cell counts, so each Constants key array needs at
        // least as many entries.
        for (int i = 0; i < achievement.Length; i++)
        {
            int state = PlayerPrefs.GetInt(Constants.achievement_finished[i], 0);
            achievement[i].SetState(state == 1, state);
        }
        for (int i = 0; i < everyday_task.Length; i++)
        {
            int state = PlayerPrefs.GetInt(Constants.everyday_task_finished[i], 0);
            everyday_task[i].SetState(state == 1, state);
        }
    }
}
