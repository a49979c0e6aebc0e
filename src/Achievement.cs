/*
 * Tracks one achievement row whose sibling index picks its entry in the Constants and
 * LanguageManager arrays, so reordering rows changes which achievement each shows. Update checks
 * progress every frame and refreshes the two name-based cases. FinishTask is the completion path:
 * it pays the crystal bonus, reports to TaskManager, refreshes the level menu and marks the cell
 * active, and its ActiveState guard stops later frames paying again.
 */
using VelnoLia.TunnelRush;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp.ToTheFuture.Scripts;

public class Achievement : TaskCell
{

    void Awake()
    {
        RefreshData();
    } 
    void Update()
    {
        //是否完成
        if (transform.GetSiblingIndex() != -1 && !ActiveState && Constants.achievement_task_targets[transform.GetSiblingIndex()] != -1 && PlayerPrefs.GetFloat(Constants.achievement_task_store_data[transform.GetSiblingIndex()], 0) >= Constants.achievement_task_targets[transform.GetSiblingIndex()])
        {
            FinishTask();
        }
        
        //水晶大王等于拥有的水晶数量
        if(this.name == "CrystalKing")
        {
            // Progress is overwritten with the current crystal count each frame, so spending
            // crystals lowers it again.
            PlayerPrefs.SetFloat(Constants.achievement_task_store_data[transform.GetSiblingIndex()], PlayerPrefs.GetInt("crystal",0));
        }
        //愤怒者等于解锁所有关卡
        if(this.name == "RageGuy")
        {
            // Done only if every classic and creative level is unlocked (its locked flag, default
            // 1, is not 1) and has a non-zero record; the first failing level ends that loop
            // early.
            bool allLevelsDone = true;
            for (int i = 0; i < Constants.classic_level_locked.Length; i++)
            {
                if (PlayerPrefs.GetInt(Constants.classic_level_locked[i], 1) == 1)
                {
                    allLevelsDone = false;
                    break;
                }
            }
            for (int i = 0; i < Constants.creative_level_locked.Length; i++)
            {
                if (PlayerPrefs.GetInt(Constants.creative_level_locked[i], 1) == 1)
                {
                    allLevelsDone = false;
                    break;
                }
            }
            for (int i = 0; i < Constants.classic_level_record_names.Length; i++)
            {
                if (PlayerPrefs.GetFloat(Constants.classic_level_record_names[i], 0) == 0)
                {
                    allLevelsDone = false;
                    break;
                }
            }
            for (int i = 0; i < Constants.creative_level_record_names.Length; i++)
            {
                if (PlayerPrefs.GetFloat(Constants.creative_level_record_names[i], 0) == 0)
                {
                    allLevelsDone = false;
                    break;
                }
            }
            if (allLevelsDone == true)
            {
                FinishTask();
            }
        }
    }

    //积累数据
    public void AddStoreData(float data)
    {
        // Progress is summed: 30 stored plus 5 becomes 35.
        float oldData = PlayerPrefs.GetFloat(Constants.achievement_task_store_data[transform.GetSiblingIndex()], 0);
        PlayerPrefs.SetFloat(Constants.achievement_task_store_data[transform.GetSiblingIndex()], oldData + data);
    }

    //数据更新
    public void RefreshData()
    {
        // The name must be set here because Update compares it to "CrystalKing" and "RageGuy".
        this.name = Constants.achievement_tasks_scripts_names[transform.GetSiblingIndex()];
        CellName = LanguageManager.achievement_names[transform.GetSiblingIndex()];
        CellDesc = LanguageManager.achievement_desc[transform.GetSiblingIndex()];
    }

    public void FinishTask()
    {
        if (ActiveState) return;
        //提示
        GameObject.Find("InfoPopup").GetComponent<InfoPopup>().ShowMessage(string.Format( LanguageManager.CongratulateFinishAchievement ,LanguageManager.achievement_names[transform.GetSiblingIndex()], Constants.achievement_bonus),2f, 0.3f);
        TaskManager.instance.RecordFinishAchieve(transform.GetSiblingIndex());
        PlayerPrefs.SetInt("crystal", PlayerPrefs.GetInt("crystal", 0) + Constants.achievement_bonus);
        LevelChooseMenu.instance.refreshUI();
        SetState(true, 1);
    }

}
