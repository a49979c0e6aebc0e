/*
 * Shows a reward popup that fades in and out. For type 1 it first credits the box bonus to the
 * saved crystal count, restarts the box timer and writes the bonus text. Any other type only shows
 * the popup with its previous text.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using AssemblyCSharp.ToTheFuture.Scripts;

/// <summary>
/// 奖励弹窗。type 1：宝箱奖励，领取后宝箱重新倒计时
/// </summary>
public class TodayLoginBonusView : MonoBehaviour
{
    public static TodayLoginBonusView instance;

    Text bonusText;

    void Awake()
    {
        instance = this;
        bonusText = transform.Find("Text").GetComponent<Text>();
        GetComponent<CanvasGroup>().alpha = 0;
        // Raycast blocking follows visibility, so the hidden popup does not catch clicks meant for
        // the menu beneath it.
        GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    public void Show(int type)
    {
        if (type == 1)
        {
            PlayerPrefs.SetInt("crystal", PlayerPrefs.GetInt("crystal", 0) + Constants.box_bonus);
            PlayerPrefs.SetFloat(Constants.timer_box_get, Constants.timer_for_box);
            bonusText.text = string.Format(LanguageManager.box_bonus_title, Constants.box_bonus.ToString());
        }
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        GetComponent<CanvasGroup>().DOFade(1, 0.3f);
        LevelChooseMenu.instance.refreshUI();
    }

    public void Hide()
    {
        GetComponent<CanvasGroup>().blocksRaycasts = false;
        GetComponent<CanvasGroup>().DOFade(0, 0.3f);
    }
}
