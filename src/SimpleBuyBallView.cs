/*
 * Popup that shows the crystal balance and animates in and out. It works like the crystal purchase
 * popup but has no discount badge, uses the same unscaled-time tweens and also clears
 * DetailView.instance.openFlag on Hide.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using AssemblyCSharp.ToTheFuture.Scripts;
using VelnoLia.TunnelRush;

public class SimpleBuyBallView : MonoBehaviour
{
    public static SimpleBuyBallView instance;

    Vector3 oriScale;

    //change shopitem when sj count altered
    Vector3 sjCountOriScale;
    Text sjCount;

    public bool openFlag;
    void Awake()
    {
        instance = this;
        oriScale = transform.localScale;
        transform.localScale = Vector3.zero;
        GetComponent<CanvasGroup>().alpha = 0;

        sjCount = transform.Find("Panel/GoldBG/Text").GetComponent<Text>();
        sjCountOriScale = sjCount.transform.localScale;
    }

    public void Show()
    {
        // The balance is refreshed before the pop, so the number bounces with its new value.
        refreshUI();

        sjCount.transform.DOScale(1.1f * sjCountOriScale, 0.1f).SetUpdate(true).OnComplete(() => {
            sjCount.transform.DOScale(sjCountOriScale, 0.1f).SetUpdate(true);
        });

        GetComponent<CanvasGroup>().blocksRaycasts = true;
        GetComponent<CanvasGroup>().DOFade(1f, 0.4f).SetUpdate(true);

        transform.DOScale(1.1f * oriScale, 0.4f).SetUpdate(true).OnComplete(() =>
        {
            transform.DOScale(oriScale, 0.1f).SetUpdate(true);
        });

        openFlag = true;
    }

    public void Hide()
    {
        GetComponent<CanvasGroup>().blocksRaycasts = false;
        GetComponent<CanvasGroup>().DOFade(0f, 0.4f).SetUpdate(true);

        transform.DOScale(1.1f * oriScale, 0.1f).SetUpdate(true).OnComplete(() =>
        {
            transform.DOScale(Vector3.zero, 0.4f).SetUpdate(true);
        });

        openFlag = false;
        // shopItemView only accepts clicks again once this flag is false.
        DetailView.instance.openFlag = false;
    }

    public void refreshUI()
    {
        // Reads the balance with PlayerPrefs' default of 0 when the key does not exist.
        sjCount.text = PlayerPrefs.GetInt("crystal").ToString();
    }

}
