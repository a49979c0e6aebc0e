/*
 * Shows a shop item's name in a panel that fades in and out over 0.3 s. openFlag and
 * blocksRaycasts switch together, so the panel takes clicks only while it is open, and
 * SetUpdate(true) lets the fades run regardless of Time.timeScale.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 商品详情。openFlag 打开时，商店物品不响应点击
/// </summary>
public class DetailView : MonoBehaviour
{
    public static DetailView instance;

    public bool openFlag;

    //1：购买水晶包
    public int switchBoughtIndex;

    //水晶包序号
    public int switchSJ;

    Text itemName;

    void Awake()
    {
        instance = this;
        itemName = transform.Find("Name").GetComponent<Text>();
        GetComponent<CanvasGroup>().alpha = 0;
        GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    /// <summary>
    /// type: 0 ball, 2 level (section 0 classic, 1 creative, 2 bonus), 3 sky skin, 4 tunnel skin.
    /// </summary>
    public void Show(int index, int type, int section)
    {
        // Any type other than 0, 3 and 4 uses the level names for the given section; for example,
        // Show(1, 2, 0) shows the second classic level's name.
        string[] names = type == 0 ? LanguageManager.ball_names
            : type == 3 ? LanguageManager.sky_skin_names
            : type == 4 ? LanguageManager.tunnel_skin_names
            : LanguageManager.level_names[section];
        itemName.text = names[index];
        // Show always clears switchBoughtIndex, so it stays 0 until something sets it again.
        switchBoughtIndex = 0;
        openFlag = true;
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        GetComponent<CanvasGroup>().DOFade(1, 0.3f).SetUpdate(true);
    }

    public void Hide()
    {
        openFlag = false;
        GetComponent<CanvasGroup>().blocksRaycasts = false;
        GetComponent<CanvasGroup>().DOFade(0, 0.3f).SetUpdate(true);
    }
}
