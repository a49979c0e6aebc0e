/*
 * Drives the level-selection screen and its three pop-up views. Awake looks up every widget by
 * child path, marks the first classic level and the first two creative levels unlocked in
 * PlayerPrefs, and hides the pop-ups. refreshUI shows the level list chosen by the shared
 * Constants.CurrentOpenLevelPanel value, applies lock states from PlayerPrefs and starts a
 * one-by-one pop-in animation, then RefreshSliderState fills the level, achievement and daily-task
 * bars from TaskManager. The ChangeTo... methods switch that shared value and rerun refreshUI.
 * Update mirrors the bar values into the pop-ups and counts down the box and video reward timers,
 * which are kept in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp.ToTheFuture.Scripts;
using VelnoLia.TunnelRush;
using DG.Tweening;
using VelnoLia;

public class LevelChooseMenu : MenuScreen
{
    /// <summary>
    /// Set in Awake so other scripts can reach the menu; it holds the most recently awakened
    /// instance.
    /// </summary>
    public static LevelChooseMenu instance;
   
    Text CrystalAmount;
    /// <summary>
    /// Resting scale for list items at the end of their pop-in; Awake sets it to Vector3.one.
    /// </summary>
    Vector3 oriScale;

    CanvasGroup OriLevelList;
    CanvasGroup CreateList;
    CanvasGroup BonusList;

    Button OriLevelListButton;
    Button CreateListButton;
    Button BonusListButton;
    Slider LevelSlider;
    Text LevelText;
    Text LevelSliderText;
    Slider AchievementSlider;
    Text AchievementSliderText;
    Slider EverydayTaskSlider;
    Text EverydayTaskSliderText;

    CanvasGroup LevelSkillView;
    CanvasGroup LevelSkillPanel;
    Slider LevelSlider1;
    Text LevelText1;
    Text LevelSliderText1;
    CanvasGroup AchievementView;
    CanvasGroup AchievementPanel;
    Slider AchievementSlider1;
    Text AchievementSliderText1;
    CanvasGroup EveryDayTaskView;
    CanvasGroup EveryDayTaskPanel;
    Slider EveryDayTaskSlider1;
    Text EveryDayTaskSliderText1;

    /// <summary>
    /// Resting scale shared by all three pop-up panels, read from the daily-task panel before Awake
    /// shrinks the panels to zero.
    /// </summary>
    Vector3 OriOriginPanelScale;

    Text NextSkillUnlockTip;

    /// <summary>
    /// True while the box pulse loop is running; Update uses it to start the loop only once and to
    /// stop it when the box timer restarts.
    /// </summary>
    bool BoxButtonAnimOn;
    Image BoxImg;
    Vector3 BoxImgOriScale;
    Text BoxGetTimerText;
    /// <summary>
    /// Its value reaching 1 is the condition ClickGetBoxBonus checks before opening the box reward.
    /// </summary>
    public Slider BoxGetTimerSlider;

    Text WatchGetTimerText;
    Slider WatchGetTimerSlider;

    protected override void Awake()
    {
        base.Awake();
        instance = this;

        // Writing 0 unlocks these entries on every Awake; refreshUI reads any missing key as
        // locked because its default is 1.
        PlayerPrefs.SetInt(Constants.classic_level_locked[0], 0);
        PlayerPrefs.SetInt(Constants.creative_level_locked[0], 0);
        PlayerPrefs.SetInt(Constants.creative_level_locked[1], 0);

        CrystalAmount = transform.Find("Panel/GoldBG/Text").GetComponent<Text>();

        OriLevelList = transform.Find("Panel/OriLevelList").GetComponent<CanvasGroup>();
        CreateList = transform.Find("Panel/CreateList").GetComponent<CanvasGroup>();
        BonusList = transform.Find("Panel/BonusList").GetComponent<CanvasGroup>();

        OriLevelListButton = transform.Find("Panel/NormalMode").GetComponent<Button>();
        CreateListButton = transform.Find("Panel/CreateMode").GetComponent<Button>();
        BonusListButton = transform.Find("Panel/BonusMode").GetComponent<Button>();

        LevelSlider = transform.Find("Panel/LevelBG/Slider").GetComponent<Slider>();
        LevelText = transform.Find("Panel/LevelBG/Level").GetComponent<Text>();
        LevelSliderText = transform.Find("Panel/LevelBG/Slider/Text").GetComponent<Text>();
        AchievementSlider = transform.Find("Panel/TaskBG/Slider").GetComponent<Slider>();
        AchievementSliderText = transform.Find("Panel/TaskBG/Slider/Text").GetComponent<Text>();
        EverydayTaskSlider = transform.Find("Panel/EverydayTaskBG/Slider").GetComponent<Slider>();
        EverydayTaskSliderText = transform.Find("Panel/EverydayTaskBG/Slider/Text").GetComponent<Text>();

        LevelSkillView = transform.Find("LevelSkillView").GetComponent<CanvasGroup>();
        LevelSkillPanel = transform.Find("LevelSkillView/LevelSkillPanel").GetComponent<CanvasGroup>();
        LevelSlider1 = transform.Find("LevelSkillView/LevelSkillPanel/CurrentLevel/Slider").GetComponent<Slider>();
        LevelSliderText1 = transform.Find("LevelSkillView/LevelSkillPanel/CurrentLevel/Slider/Text").GetComponent<Text>();
        LevelText1 = transform.Find("LevelSkillView/LevelSkillPanel/CurrentLevel/Level").GetComponent<Text>();

        AchievementView = transform.Find("AchievementView").GetComponent<CanvasGroup>();
        AchievementPanel = transform.Find("AchievementView/AchievementPanel").GetComponent<CanvasGroup>();
        AchievementSlider1 = transform.Find("AchievementView/AchievementPanel/TaskBG/Slider").GetComponent<Slider>();
        AchievementSliderText1 = transform.Find("AchievementView/AchievementPanel/TaskBG/Slider/Text").GetComponent<Text>();

        EveryDayTaskView = transform.Find("EveryDayTaskView").GetComponent<CanvasGroup>();
        EveryDayTaskPanel = transform.Find("EveryDayTaskView/EveryDayTaskPanel").GetComponent<CanvasGroup>();
        EveryDayTaskSlider1 = transform.Find("EveryDayTaskView/EveryDayTaskPanel/EverydayTaskBG/Slider").GetComponent<Slider>();
        EveryDayTaskSliderText1 = transform.Find("EveryDayTaskView/EveryDayTaskPanel/EverydayTaskBG/Slider/Text").GetComponent<Text>();

        NextSkillUnlockTip = transform.Find("LevelSkillView/LevelSkillPanel/ExpTip").GetComponent<Text>();

        BoxImg = transform.Find("Panel/BonusBG/Bonus").GetComponent<Image>();
        // Captured before any pulse runs so that stopping the pulse can restore the exact original
        // size.
        BoxImgOriScale = transform.Find("Panel/BonusBG/Bonus").localScale;

        BoxGetTimerText = transform.Find("Panel/BonusBG/Slider/Text").GetComponent<Text>();
        BoxGetTimerSlider = transform.Find("Panel/BonusBG/Slider").GetComponent<Slider>();

        WatchGetTimerText = transform.Find("Panel/WatchBG/Slider/Text").GetComponent<Text>();
        WatchGetTimerSlider = transform.Find("Panel/WatchBG/Slider").GetComponent<Slider>();

        // The starting highlight matches the classic list chosen at the end of Awake: the selected
        // tab is 1.2× scale, and the other tabs are dimmed to half alpha.
        OriLevelListButton.transform.localScale = 1.2f * Vector3.one;
        CreateListButton.GetComponent<CanvasGroup>().alpha = 0.5f;
        BonusListButton.GetComponent<CanvasGroup>().alpha = 0.5f;

        // Must be read before the panels are set to zero scale below, or the open animation would
        // target a zero scale.
        OriOriginPanelScale = EveryDayTaskPanel.transform.localScale;

        LevelSkillPanel.transform.localScale = Vector3.zero;
        AchievementPanel.transform.localScale = Vector3.zero;
        EveryDayTaskPanel.transform.localScale = Vector3.zero;
        // A zero-duration fade sets alpha to 0 at once, so the pop-ups start invisible.
        LevelSkillPanel.DOFade(0, 0);
        AchievementPanel.DOFade(0, 0);
        EveryDayTaskPanel.DOFade(0, 0);
        LevelSkillView.DOFade(0, 0);
        AchievementView.DOFade(0, 0);
        EveryDayTaskView.DOFade(0, 0);
        // Invisible views would otherwise still catch clicks meant for the menu beneath them.
        LevelSkillView.GetComponent<CanvasGroup>().blocksRaycasts = false;
        AchievementView.GetComponent<CanvasGroup>().blocksRaycasts = false;
        EveryDayTaskView.GetComponent<CanvasGroup>().blocksRaycasts = false;
        // The classic list is the default, which matches the tab highlighted above.
        Constants.CurrentOpenLevelPanel = Constants.level_panels[0];
        oriScale = Vector3.one;
    }

    private void Start()
    {
        refreshUI();
    }

    /// <summary>
    /// The crystal count and the sliders refresh in every case, but a list changes only when the
    /// current panel value equals one of the three level_panels entries.
    /// </summary>
    public void refreshUI()
    {
        CrystalAmount.text = PlayerPrefs.GetInt("crystal").ToString();
        string CurrentPanel = Constants.CurrentOpenLevelPanel;
        if (CurrentPanel == Constants.level_panels[0])//classic
        {
            OriLevelList.alpha = 1;
            OriLevelList.blocksRaycasts = true;
            CreateList.alpha = 0;
            CreateList.blocksRaycasts = false;
            BonusList.alpha = 0;
            BonusList.blocksRaycasts = false;

            // Index i of the items in hierarchy order is also the index into classic_level_locked,
            // so the child order must match the key order and the array needs an entry for each
            // child.
            shopItemView[] AllchildItems = OriLevelList.GetComponentsInChildren<shopItemView>();

            for (int i = 0; i < AllchildItems.Length; i++)
            {
                // DOKill without completion stops any pop-in left over from an earlier refresh and
                // fires none of its callbacks. Scale zero hides each item until the chain reaches
                // it.
                AllchildItems[i].transform.DOKill(false);
                AllchildItems[i].transform.localScale = Vector3.zero;

                // lock state refresh
                if (PlayerPrefs.GetInt(Constants.classic_level_locked[i], 1) == 1)
                {
                    AllchildItems[i].ControlLock(true);
                }
                else
                {
                    AllchildItems[i].ControlLock(false);
                }
                // Runs after the lock state is set, so the item redraws with the new lock.
                AllchildItems[i].refreshUI();
            }
            // Starts the pop-in chain at the first item.
            LevelItemAnim(OriLevelList.transform.GetComponentsInChildren<shopItemView>(), 0);
        }
        else if (CurrentPanel == Constants.level_panels[1])
        {
            OriLevelList.alpha = 0;
            OriLevelList.blocksRaycasts = false;
            CreateList.alpha = 1;
            CreateList.blocksRaycasts = true;
            BonusList.alpha = 0;
            BonusList.blocksRaycasts = false;

            // Same as the classic branch, but the lock state comes from creative_level_locked.
            shopItemView[] AllchildItems = CreateList.GetComponentsInChildren<shopItemView>();

            for (int i = 0; i < AllchildItems.Length; i++)
            {
                AllchildItems[i].transform.DOKill(false);
                AllchildItems[i].transform.localScale = Vector3.zero;
                // lock state refresh
                if (PlayerPrefs.GetInt(Constants.creative_level_locked[i], 1) == 1)
                {
                    AllchildItems[i].ControlLock(true);
                }
                else
                {
                    AllchildItems[i].ControlLock(false);
                }
                AllchildItems[i].refreshUI();
            }
            LevelItemAnim(CreateList.transform.GetComponentsInChildren<shopItemView>(), 0);
        }
        else if (CurrentPanel == Constants.level_panels[2])
        {
            OriLevelList.alpha = 0;
            OriLevelList.blocksRaycasts = false;
            CreateList.alpha = 0;
            CreateList.blocksRaycasts = false;
            BonusList.alpha = 1;
            BonusList.blocksRaycasts = true;

            // Bonus items get no lock check; they are only reset and redrawn.
            shopItemView[] AllchildItems = BonusList.GetComponentsInChildren<shopItemView>();

            for (int i = 0; i < AllchildItems.Length; i++)
            {
                AllchildItems[i].transform.DOKill(false);
                AllchildItems[i].transform.localScale = Vector3.zero;

                AllchildItems[i].refreshUI();
            }
            LevelItemAnim(BonusList.transform.GetComponentsInChildren<shopItemView>(), 0);
        }
        RefreshSliderState();
    }

    /// <summary>
    /// The chain advances through tween callbacks rather than a loop. Each item grows to 1.1×
    /// oriScale in 0.15 s, settles in 0.05 s, and then the next item starts. With 6 items the
    /// sequence lasts 6 × 0.2 = 1.2 s. It stops when index equals the length, so an empty array
    /// returns at once.
    /// </summary>
    void LevelItemAnim(shopItemView[] allChildItems, int index)
    {
        if (index == allChildItems.Length)
        {
            return;
        }
        allChildItems[index].transform.DOScale(1.1f * oriScale, 0.15f)
            .OnComplete(() =>
            {
                allChildItems[index].transform.DOScale(oriScale, 0.05f)
                .OnComplete(() => {
                    LevelItemAnim(allChildItems, index + 1);
                });
            }
        );
    }

    /// <summary>
    /// The click sound always plays, but clicking the tab that is already open changes nothing and
    /// does not replay the pop-in.
    /// </summary>
    public void ChangeToOriLevelPanel()
    {
        SoundManager.PlaySfx("ButtonPress");
        if (Constants.CurrentOpenLevelPanel != Constants.level_panels[0])
        {
            OriLevelListButton.transform.localScale = 1.2f * Vector3.one;
            CreateListButton.transform.localScale = Vector3.one;
            BonusListButton.transform.localScale = Vector3.one;

            OriLevelListButton.GetComponent<CanvasGroup>().alpha = 1;
            CreateListButton.GetComponent<CanvasGroup>().alpha = 0.5f;
            BonusListButton.GetComponent<CanvasGroup>().alpha = 0.5f;

            // Must be set before refreshUI, because refreshUI picks the list from this value.
            Constants.CurrentOpenLevelPanel = Constants.level_panels[0];
            refreshUI();
        }
        
    }

    /// <summary>
    /// Mirrors ChangeToOriLevelPanel, with the creative tab highlighted.
    /// </summary>
    public void ChangeToCreateLevelPanel()
    {
        SoundManager.PlaySfx("ButtonPress");
        if (Constants.CurrentOpenLevelPanel != Constants.level_panels[1])
        {
            CreateListButton.transform.localScale = 1.2f * Vector3.one;
            OriLevelListButton.transform.localScale = Vector3.one;
            BonusListButton.transform.localScale = Vector3.one;

            CreateListButton.GetComponent<CanvasGroup>().alpha = 1;
            OriLevelListButton.GetComponent<CanvasGroup>().alpha = 0.5f;
            BonusListButton.GetComponent<CanvasGroup>().alpha = 0.5f;

            Constants.CurrentOpenLevelPanel = Constants.level_panels[1];
            refreshUI();
        }
        
    }

    /// <summary>
    /// Mirrors ChangeToOriLevelPanel, with the bonus tab highlighted.
    /// </summary>
    public void ChangeToBonusLevelPanel()
    {
        SoundManager.PlaySfx("ButtonPress");
        if (Constants.CurrentOpenLevelPanel != Constants.level_panels[2])
        {
            BonusListButton.transform.localScale = 1.2f * Vector3.one;
            CreateListButton.transform.localScale = Vector3.one;
            OriLevelListButton.transform.localScale = Vector3.one;

            BonusListButton.GetComponent<CanvasGroup>().alpha = 1;
            OriLevelListButton.GetComponent<CanvasGroup>().alpha = 0.5f;
            CreateListButton.GetComponent<CanvasGroup>().alpha = 0.5f;
            Constants.CurrentOpenLevelPanel = Constants.level_panels[2];
            refreshUI();
        }
    }



    /// <summary>
    /// Each bar is a done/total ratio, with a float cast so that the integer counts don't round
    /// down to 0. For example, 150 exp of 200 needed gives 0.75 and the text "150/200".
    /// </summary>
    public virtual void RefreshSliderState()
    {
        LevelText.text = TaskManager.level.ToString();
        LevelSlider.value = (float)TaskManager.exp / TaskManager.CurrentLevelUpNeedExp;
        LevelSliderText.text = TaskManager.exp.ToString() + "/" + TaskManager.CurrentLevelUpNeedExp.ToString();

        int ac_num = TaskManager.FinishedAchievementsCount;
        int ac_all_num = TaskManager.achievement.Length;
        int e_num = TaskManager.FinishedEverydayTaskCount;
        int e_all_num = TaskManager.everyday_task.Length;

        // The achievement bar shows the finished count against the number of achievements, for
        // example 3 of 12 gives 0.25 and "3/12".
        AchievementSlider.value = (float)ac_num / ac_all_num;
        AchievementSliderText.text = ac_num.ToString() + "/" + ac_all_num.ToString();

        EverydayTaskSlider.value = (float)e_num / e_all_num;
        EverydayTaskSliderText.text = e_num.ToString() + "/" + e_all_num.ToString();
    }

    /// <summary>
    /// The view fades in over 0.3 s and takes clicks at once. The panel overshoots to 1.1× its
    /// resting scale in 0.3 s, then settles in 0.1 s.
    /// </summary>
    public void OpenLevelSkillView()
    {
        SoundManager.PlaySfx("ButtonPress");

        LevelSkillView.DOFade(1, 0.3f);
        LevelSkillView.blocksRaycasts = true;

        LevelSkillPanel.DOFade(1, 0.3f);
        LevelSkillPanel.transform.DOScale(1.1f * OriOriginPanelScale, 0.3f)
            .OnComplete(() => {
                LevelSkillPanel.transform.DOScale(OriOriginPanelScale, 0.1f);
            });

        // Integer division makes nextSkillLevel the next multiple of 5 strictly above the level:
        // level 7 gives 10, and level 10 gives 15, not 10.
        int nextSkillLevel = (TaskManager.level / 5 + 1) * 5;
        // (200 + 150 * (L - 2)) * (L - 1) / 2 is the arithmetic-series total exp needed to reach
        // level L. Level 7 with nextSkillLevel 10 gives 6300 - 2850 = 3450, minus the current exp.
        int nextunlockneedexp = (200 + 150 * (nextSkillLevel - 2)) * (nextSkillLevel - 1) / 2 - (200 + 150 * (TaskManager.level - 2)) * (TaskManager.level - 1) / 2 - TaskManager.exp;
        // Update clears this tip on every frame once five or more skills are counted, so it shows
        // only while skills remain to unlock.
        NextSkillUnlockTip.text = string.Format(LanguageManager.next_exp_unlock, nextunlockneedexp.ToString());

        // The same running-state refresh follows each of the three open methods.
        TaskManager.instance.RefreshRunningState();
    }

    public void CloseLevelSkillView()
    {
        // Closing is ignored while DetailView reports itself open.
        if (DetailView.instance.openFlag) return;

        SoundManager.PlaySfx("ButtonPress");

        LevelSkillView.DOFade(0, 0.3f);
        // Clicks stop being caught when the fade starts, not when it ends.
        LevelSkillView.blocksRaycasts = false;

        LevelSkillPanel.DOFade(0, 0.3f);
        // Closing reverses the open: a 0.1 s overshoot, then a 0.3 s shrink to zero. The panel
        // ends at zero scale as Awake left it, so the next open grows from nothing again.
        LevelSkillPanel.transform.DOScale(1.1f * OriOriginPanelScale, 0.1f)
            .OnComplete(() => {
                LevelSkillPanel.transform.DOScale(Vector3.zero, 0.3f);
            });
    }

    /// <summary>
    /// Same fade and overshoot sequence as OpenLevelSkillView, for the achievement view.
    /// </summary>
    public void OpenAchievementView()
    {
        SoundManager.PlaySfx("ButtonPress");

        AchievementView.DOFade(1, 0.3f);
        AchievementView.blocksRaycasts = true;

        AchievementPanel.DOFade(1, 0.3f);
        AchievementPanel.transform.DOScale(1.1f * OriOriginPanelScale, 0.3f)
            .OnComplete(() => {
                AchievementPanel.transform.DOScale(OriOriginPanelScale, 0.1f);
            });

        TaskManager.instance.RefreshRunningState();
    }

    /// <summary>
    /// Same guarded close sequence as CloseLevelSkillView.
    /// </summary>
    public void CloseAchievementView()
    {
        if (DetailView.instance.openFlag) return;

        SoundManager.PlaySfx("ButtonPress");

        AchievementView.DOFade(0, 0.3f);
        AchievementView.blocksRaycasts = false;

        AchievementPanel.DOFade(0, 0.3f);
        AchievementPanel.transform.DOScale(1.1f * OriOriginPanelScale, 0.1f)
            .OnComplete(() => {
                AchievementPanel.transform.DOScale(Vector3.zero, 0.3f);
            });
    }

    /// <summary>
    /// Same fade and overshoot sequence as OpenLevelSkillView, for the daily-task view.
    /// </summary>
    public void OpenEveryDayTaskView()
    {
        SoundManager.PlaySfx("ButtonPress");

        EveryDayTaskView.DOFade(1, 0.3f);
        EveryDayTaskView.blocksRaycasts = true;

        EveryDayTaskPanel.DOFade(1, 0.3f);
        EveryDayTaskPanel.transform.DOScale(1.1f * OriOriginPanelScale, 0.3f)
            .OnComplete(() => {
                EveryDayTaskPanel.transform.DOScale(OriOriginPanelScale, 0.1f);
            });

        TaskManager.instance.RefreshRunningState();
    }

    /// <summary>
    /// Same guarded close sequence as CloseLevelSkillView.
    /// </summary>
    public void CloseEveryDayTaskView()
    {
        if (DetailView.instance.openFlag) return;

        SoundManager.PlaySfx("ButtonPress");

        EveryDayTaskView.DOFade(0, 0.3f);
        EveryDayTaskView.blocksRaycasts = false;

        EveryDayTaskPanel.DOFade(0, 0.3f);
        EveryDayTaskPanel.transform.DOScale(1.1f * OriOriginPanelScale, 0.1f)
            .OnComplete(() => {
                EveryDayTaskPanel.transform.DOScale(Vector3.zero, 0.3f);
            });
    }

    /// <summary>
    /// Acts only when the box timer has reached 0. Update clamps the timer to exactly 0, which
    /// makes (T − 0) / T exactly 1, so the equality test can succeed.
    /// </summary>
    public void ClickGetBoxBonus()
    {
        if (BoxGetTimerSlider.value == 1)
        {
            SoundManager.PlaySfx("ButtonPress");
            TodayLoginBonusView.instance.Show(1);
        }
    }

    /// <summary>
    /// The log line prints on every click, but the video is requested only when the watch timer has
    /// run out.
    /// </summary>
    public void ClickToWatchMovie()
    {
        MyDebug.print("ClickToWatchMovie");
        if (WatchGetTimerSlider.value == 1)
        {
            SoundManager.PlaySfx("ButtonPress");
            BillingAndroid.Instance.ShowVideo();
        }
    }

    /// <summary>
    /// unity 端回调
    /// </summary>
    public void WatchMovieCallback()
    {
        // Restarting the countdown at its full length drops the watch slider back to 0, which
        // blocks another video until the timer runs out again.
        PlayerPrefs.SetFloat(Constants.timer_watch_get, Constants.timer_for_watch);
        // A missing crystal key counts as 0 before the bonus is added.
        PlayerPrefs.SetInt("crystal", PlayerPrefs.GetInt("crystal", 0) + Constants.watch_movie_bonus);
        GameObject.Find("InfoPopup").GetComponent<InfoPopup>().ShowMessage(
            string.Format(LanguageManager.watch_movie_ok_title, Constants.watch_movie_bonus.ToString()), 2, 0.3f);
        // Updates the crystal text, and also replays the pop-in of the current list.
        refreshUI();
    }

    /// <summary>
    /// After the base transition starts, DescOnceView plays if an instance and its object still
    /// exist.
    /// </summary>
    public override void Show(float fade, TransitionDirection direction = TransitionDirection.Forward, SimpleTween.Callback callback = null)
    {
        base.Show(fade, direction, callback);
        if (DescOnceView.instance != null && DescOnceView.instance.gameObject != null)
        {
            DescOnceView.instance.Play();
        }
    }

    /// <summary>
    /// Called each frame while a slider is full. The alpha check lets a new pulse start only when
    /// the fill is fully opaque, so pulses of a 1 s fade-out and a 1 s fade-in follow one another
    /// instead of restarting every frame.
    /// </summary>
    void ColorAnim(Slider slider)
    {
        if (slider.value == 1)
        {
            if (slider.transform.Find("Fill Area/Fill").GetComponent<Image>().color.a != 1)
            {
                return;
            }
            slider.transform.Find("Fill Area/Fill").GetComponent<Image>().DOFade(0, 1)
                .OnComplete(
                () =>
                {
                    slider.transform.Find("Fill Area/Fill").GetComponent<Image>().DOFade(1, 1)
                    .OnComplete(
                    () => {

                    }
                    );
                }
                
            );
        }
        else
        {
            slider.transform.Find("Fill Area/Fill").GetComponent<Image>().DOFade(1, 0)
                .OnComplete(
                () =>
                {
                    slider.transform.Find("Fill Area/Fill").gameObject.GetComponent<Image>().DOKill();
                }
                );
            return;
        }
    }

    // Update is called once per frame
    public void Update()
    {
        // The pop-ups show copies of the main-panel bars, refreshed every frame, so they always
        // match what RefreshSliderState last wrote.
        LevelSlider1.value = LevelSlider.value;
        LevelText1.text = LevelText.text;
        LevelSliderText1.text = LevelSliderText.text;
        AchievementSlider1.value = AchievementSlider.value;
        AchievementSliderText1.text = AchievementSliderText.text;
        EveryDayTaskSlider1.value = EverydayTaskSlider.value;
        EveryDayTaskSliderText1.text = EverydayTaskSliderText.text;
        // OpenLevelSkillView still writes the tip, but it is blanked again on the next frame.
        if (TaskManager.skillcount >= 5)
        {
            NextSkillUnlockTip.text = string.Empty;
        }


        // A missing box key starts at the full box length, so a first run begins counting down; a
        // missing watch key is 0, so the video reward is ready at once.
        float box_timer = PlayerPrefs.GetFloat(Constants.timer_box_get, Constants.timer_for_box);
        float movie_timer = PlayerPrefs.GetFloat(Constants.timer_watch_get, 0);
        // Both countdowns fall with the frame time and stop at 0.
        PlayerPrefs.SetFloat(Constants.timer_box_get, box_timer = Mathf.Max(0, box_timer - Time.deltaTime));
        PlayerPrefs.SetFloat(Constants.timer_watch_get, movie_timer = Mathf.Max(0, movie_timer - Time.deltaTime));

        // At zero, the reward label replaces the countdown text.
        if (box_timer <= 0)
        {
            BoxGetTimerText.text = LanguageManager.box_bonus;
        }
        else
        {
            // Whole seconds are split into minutes and seconds: 125.7 becomes 125, which gives m =
            // 2 and s = 5 and shows "2:05".
            int m = (int)box_timer / 60;
            int s = (int)box_timer - (int)box_timer / 60 * 60;
            BoxGetTimerText.text = LanguageManager.rest_timer + " " + m.ToString() + ":" + s.ToString().PadLeft(2, '0');
        }

        if (movie_timer <= 0)
        {
            WatchGetTimerText.text = LanguageManager.watch_movie_bonus;
        }
        else
        {
            int m = (int)movie_timer / 60;
            int s = (int)movie_timer - (int)movie_timer / 60 * 60;
            WatchGetTimerText.text = LanguageManager.rest_timer + " " + m.ToString() + ":" + s.ToString().PadLeft(2, '0');
        }

        // Each slider shows the elapsed fraction of its countdown. With a length of 600 and 150
        // seconds left, it shows (600 − 150) / 600 = 0.75.
        BoxGetTimerSlider.value = (Constants.timer_for_box - box_timer) / Constants.timer_for_box;
        WatchGetTimerSlider.value = (Constants.timer_for_watch - movie_timer) / Constants.timer_for_watch;

        // A full box slider pulses its fill and starts the box pulse loop once; the flag keeps a
        // second loop from starting on later frames.
        if (BoxGetTimerSlider.value == 1)
        {
            ColorAnim(BoxGetTimerSlider);
            if (!BoxButtonAnimOn)
            {
                BoxButtonAnim();
            }
        }
        else
        {
            if (BoxButtonAnimOn)
            {
                // Killing without completion fires none of the callbacks, so BoxButtonAnim is not
                // called again, and the original scale is restored.
                BoxImg.transform.DOKill(false);
                BoxImg.transform.localScale = BoxImgOriScale;
            }
            BoxButtonAnimOn = false;
        };

        // The watch slider only pulses its fill; it has no button pulse.
        if (WatchGetTimerSlider.value == 1)
        {
            ColorAnim(WatchGetTimerSlider);
        }
    }

    /// <summary>
    /// The box grows to 1.1× over 1.1 s, shrinks to 0.9× over 1.1 s, then calls itself. This gives
    /// a 2.2 s cycle that runs until Update kills the tweens.
    /// </summary>
    void BoxButtonAnim()
    {
        BoxButtonAnimOn = true;
        BoxImg.transform.DOScale(1.1f * BoxImgOriScale, 1.1f)
            .OnComplete(
            () =>
            {
                BoxImg.transform.DOScale(0.9f * BoxImgOriScale, 1.1f)
                .OnComplete(
                    () =>
                    {
                        BoxButtonAnim();
                    }
                );
            }
        );
    }
}
