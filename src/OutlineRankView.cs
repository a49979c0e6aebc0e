/*
 * Drives an online leaderboard panel. Show pops the panel in and selects the first mode, and each
 * ChangeToModeN saves that mode's list key in PlayerPrefs, highlights its button and calls
 * RefreshUI. RefreshUI clears the scroll content, asks NetManager for the rank list and then for
 * the player's rank, and only inside the second callback fills the rank label and, for the fourth
 * list, may pay a once-per-month crystal bonus. RankListAnim then builds the rows one at a time,
 * each waiting for the previous row's pop tween to finish. Awake must run before Show because it
 * caches the panel, buttons and scales the other methods use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using VelnoLia;
using VelnoLia.TunnelRush;
using UnityEngine.SceneManagement;
using AssemblyCSharp.ToTheFuture.Scripts;

public class OutlineRankView : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awakened view.
    /// </summary>
    public static OutlineRankView instance;

    /// <summary>
    /// Every Image under ModeList, in GetComponentsInChildren order. ButtonAnim indexes it by mode
    /// number, so mode N must be the Nth image and each image needs a CanvasGroup.
    /// </summary>
    Image[] ModeButtonList;
    /// <summary>
    /// Taken from the first button only and used as the rest size for all buttons.
    /// </summary>
    Vector3 ModeButtonOriScale;

    /// <summary>
    /// Parent of the rank rows. RefreshUI destroys its children and RankListAnim instantiates new
    /// ones under it.
    /// </summary>
    Transform content;    

    public Text YourRankText;

    /// <summary>
    /// Not used.
    /// </summary>
    bool FlagZeroData = false;

    //save current rank list model in playerprefs
    string Current_Rank_List
    {
        // Returns the first list key when nothing is saved. RefreshUI's callback reads this stored
        // value, not its index argument, when deciding on the bonus, so a later mode switch before
        // the reply changes that decision.
        get
        {
            return PlayerPrefs.GetString(Constants.current_refresh_rank,Constants.refresh_rank_list[0]);
        }
        set
        {
            PlayerPrefs.SetString(Constants.current_refresh_rank,value);
        }
    }

    /// <summary>
    /// Kept at zero scale while hidden; Show and Hide tween it between zero and
    /// OnlineRankPanelOriScale.
    /// </summary>
    CanvasGroup OnlineRankPanel;
    Vector3 OnlineRankPanelOriScale;

    public GameObject RankItemPrefab;

    void Awake()
    {
        instance = this;

        ModeButtonList = transform.Find("OnlineRankPanel/ModeList").GetComponentsInChildren<Image>();
        ModeButtonOriScale = ModeButtonList[0].transform.localScale;
        
        content = transform.Find("OnlineRankPanel/Scroll View/Viewport/Content");
        
        OnlineRankPanel = transform.Find("OnlineRankPanel").GetComponent<CanvasGroup>();
        OnlineRankPanelOriScale = OnlineRankPanel.transform.localScale;
        // Caches the designed scale before collapsing the panel, so Show has a size to grow back
        // to.
        OnlineRankPanel.transform.localScale = Vector3.zero;

        YourRankText = transform.Find("OnlineRankPanel/YourRank").GetComponent<Text>();

        // The zero-duration fade hides the backdrop at once, and with raycasts off the hidden view
        // does not catch clicks.
        GetComponent<Image>().DOFade(0, 0);
        GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    public void Show()
    {
        SoundManager.PlaySfx("ButtonPress");
        GetComponent<CanvasGroup>().blocksRaycasts = true;

        GetComponent<Image>().DOFade(0.5f,0.3f);
        // Overshoots to 110% over 0.3 s, then settles to the cached scale in 0.1 s.
        OnlineRankPanel.transform.DOScale(1.1f * OnlineRankPanelOriScale,0.3f).OnComplete(()=> {
                OnlineRankPanel.transform.DOScale(OnlineRankPanelOriScale,0.1f);
        });

        // Show always opens on the first list, which also overwrites the saved list key.
        ChangeToMode0();

    }

    public void Hide()
    {
        SoundManager.PlaySfx("ButtonPress");
        GetComponent<CanvasGroup>().blocksRaycasts = false;

        GetComponent<Image>().DOFade(0f, 0.3f);
        // Reverse of Show: a 0.1 s swell to 110% and then a 0.3 s shrink to zero, while the
        // backdrop fades out.
        OnlineRankPanel.transform.DOScale(1.1f * OnlineRankPanelOriScale, 0.1f).OnComplete(() => {
            OnlineRankPanel.transform.DOScale(Vector3.zero, 0.3f);
        });
    }

    /// <summary>
    /// Each ChangeToModeN differs only in N: it saves list key N, highlights button N and reloads
    /// with N. For mode 8 to work, Constants.refresh_rank_list, Constants.online_rank_model and the
    /// button list each need at least nine entries.
    /// </summary>
    public void ChangeToMode0()
    {
        SoundManager.PlaySfx("ButtonPress");
        Current_Rank_List = Constants.refresh_rank_list[0];

        ButtonAnim(0);
        RefreshUI(0);
    }

    public void ChangeToMode1()
    {
        SoundManager.PlaySfx("ButtonPress");
        Current_Rank_List = Constants.refresh_rank_list[1];

        ButtonAnim(1);
        RefreshUI(1);
    }

    public void ChangeToMode2()
    {
        SoundManager.PlaySfx("ButtonPress");
        Current_Rank_List = Constants.refresh_rank_list[2];

        ButtonAnim(2);
        RefreshUI(2);
    }

    public void ChangeToMode3()
    {
        SoundManager.PlaySfx("ButtonPress");
        Current_Rank_List = Constants.refresh_rank_list[3];

        ButtonAnim(3);
        RefreshUI(3);
    }

    public void ChangeToMode4()
    {
        SoundManager.PlaySfx("ButtonPress");
        Current_Rank_List = Constants.refresh_rank_list[4];

        ButtonAnim(4);
        RefreshUI(4);
    }

    public void ChangeToMode5()
    {
        SoundManager.PlaySfx("ButtonPress");
        Current_Rank_List = Constants.refresh_rank_list[5];

        ButtonAnim(5);
        RefreshUI(5);
    }

    public void ChangeToMode6()
    {
        SoundManager.PlaySfx("ButtonPress");
        Current_Rank_List = Constants.refresh_rank_list[6];

        ButtonAnim(6);
        RefreshUI(6);
    }

    public void ChangeToMode7()
    {
        SoundManager.PlaySfx("ButtonPress");
        Current_Rank_List = Constants.refresh_rank_list[7];

        ButtonAnim(7);
        RefreshUI(7);
    }
    public void ChangeToMode8()
    {
        SoundManager.PlaySfx("ButtonPress");
        Current_Rank_List = Constants.refresh_rank_list[8];

        ButtonAnim(8);
        RefreshUI(8);
    }

    /// <summary>
    /// The selected button grows to 110% of rest size at full opacity, and every other button
    /// returns to rest size at half opacity, so repeated calls leave exactly one button
    /// highlighted.
    /// </summary>
    void ButtonAnim(int index)
    {
        ModeButtonList[index].transform.localScale = 1.1f * ModeButtonOriScale;
        ModeButtonList[index].GetComponent<CanvasGroup>().alpha = 1;

        for(int i = 0; i < ModeButtonList.Length; ++i)
        {
            if(i != index)
            {
                ModeButtonList[i].transform.localScale = ModeButtonOriScale;
                ModeButtonList[i].GetComponent<CanvasGroup>().alpha = 0.5f;
            }
        }
    }

    public void RefreshUI(int index)
    {
        // Placeholder that stays until GetYourRank answers.
        YourRankText.text = LanguageManager.your_rank + " " + LanguageManager.being_getting;

        //clear the existed list
        Transform[] AllChild = content.GetComponentsInChildren<Transform>();

        // GetComponentsInChildren returns content itself as well as all its descendants, hence the
        // skip. Killing the tweens first also stops any running RankListAnim chain, because each
        // next row starts only from an OnComplete, which DOKill does not fire by default.
        for (int i = 0; i < AllChild.Length; ++i)
        {
            if (AllChild[i].gameObject != content.gameObject)
            {
                AllChild[i].transform.DOKill();

                GameObject.Destroy(AllChild[i].gameObject);
            }
        }

        // The player's rank is requested only after the list arrives, and the UI is built only
        // after both replies, from NetManager's static results.
        NetManager.instance.GetRankList(Constants.online_rank_model[index], () =>
        {
            NetManager.instance.GetYourRank(Constants.online_rank_model[index],()=> {

                // Clears again at callback time, so rows added between the first clear and the
                // reply are not mixed into the new list.
                AllChild = content.GetComponentsInChildren<Transform>();

                for (int i = 0; i < AllChild.Length; ++i)
                    if (AllChild[i].gameObject != content.gameObject)
                    {
                        AllChild[i].transform.DOKill();

                        GameObject.Destroy(AllChild[i].gameObject);
                    }

            // A rank of 0 is treated as no record.
            if (NetManager.your_rank != 0)
                YourRankText.text = LanguageManager.your_rank + " " + NetManager.your_rank;
            else
                YourRankText.text = LanguageManager.your_rank + " " + LanguageManager.no_record;

                //get endless bonus at the beginning of month
                if (Current_Rank_List == Constants.refresh_rank_list[3])
            {
                // Only ranks 1 to 20 on the fourth list qualify; rank 0 pays nothing.
                if (NetManager.your_rank == 0)
                {
                    }
                else if (NetManager.your_rank <= 20)
                {
                    // A missing tick count reads as 0 (year 1), so the first bonus pays.
                    DateTime LastGetBonusTime = new DateTime(long.Parse(PlayerPrefs.GetString(Constants.last_endless_bonus, "0")));

                    // Pays when the saved time falls in a different month or a different year. The
                    // same month one year later still pays, while a second refresh in the same
                    // month does not.
                    if (DateTime.Now.Month != LastGetBonusTime.Month || DateTime.Now.Year != LastGetBonusTime.Year)
                    {
                        // The bonus is added to the PlayerPrefs "crystal" balance, the same key
                        // the shop views read for their displayed count.
                        PlayerPrefs.SetInt("crystal", PlayerPrefs.GetInt("crystal", 0) + Constants.rank_bonus);

                            GameObject.Find("InfoPopup").GetComponent<InfoPopup>().ShowMessage(LanguageManager.giving_bonus + " " + Constants.rank_bonus.ToString() + LanguageManager.crystal_name, 2f, 0.3f);

                        PlayerPrefs.SetString(Constants.last_endless_bonus, DateTime.Now.Ticks.ToString());
                    }
                }
            }

            // Starts the row chain at index 0 with an empty completion action.
            RankListAnim(NetManager.RankList, 0,()=> {
                });

            });
        });

    }

    /// <summary>
    /// Recursive, one row per step. Count is the list index, rows appear in list order, and action
    /// runs once Count reaches the list length, which happens at once for an empty list.
    /// </summary>
    void RankListAnim(List<PlayerData> RankList,int Count,Action action)
    {
        if (Count == RankList.Count)
        {
            action();
            return;
        }

        // Rounded to one decimal: a score of 0.04 becomes 0 and is skipped below, while 3.26 shows
        // as 3.3.
        string rounded = Math.Round(RankList[Count].Score, 1).ToString();

        if (float.Parse(rounded) == 0f)
        {
            // A zero score for the current user replaces the rank label with the no-rank text.
            // Skipped rows still use up a place, so numbering follows list position, not the rows
            // shown.
            if (RankList[Count].Player_Id == NetManager.user_id)
                YourRankText.text = LanguageManager.no_rank;

            RankListAnim(RankList, Count + 1, action);

            return;
        }

        GameObject RankItem = Instantiate(RankItemPrefab, content);

        // The rank number is Count + 1, and the id shows only its first 8 characters, so every
        // Player_Id must be at least 8 characters long.
        RankItem.GetComponentInChildren<Text>().text = string.Format(LanguageManager.rank_item_text, (Count + 1).ToString(), RankList[Count].Player_Id.Substring(0, 8), rounded);

        RankItem.transform.localScale = Vector3.zero;
        // Each row pops from 0 to 110% in 0.15 s and settles to full size in 0.05 s before the
        // next row is created.
        RankItem.transform.DOScale(1.1f * Vector3.one, 0.15f).OnComplete(() =>
        {
            RankItem.transform.DOScale(Vector3.one, 0.05f).OnComplete(() => {
                RankListAnim(RankList, Count + 1, action);
            });
        });

    }
}
/// <summary>
/// One leaderboard entry as RankListAnim reads it: an id compared with NetManager.user_id, and a
/// score.
/// </summary>
[System.Serializable]
public class PlayerData
{
    public string Player_Id;
    public float Score;
}
