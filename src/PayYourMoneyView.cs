/*
 * Crystal purchase popup. Show refreshes the crystal balance and the discount badge, then pops the
 * panel in with a fade and a scale, and Hide reverses this and clears both its own and
 * DetailView's open flags. Every tween uses unscaled time through SetUpdate(true), so it still
 * plays while Time.timeScale is 0.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using VelnoLia.TunnelRush;
using UnityEngine.SceneManagement;
using AssemblyCSharp.ToTheFuture.Scripts;

public class PayYourMoneyView : MonoBehaviour
{
    public static PayYourMoneyView instance;

    Vector3 oriScale;

    //change shopitem when sj count altered
    Vector3 sjCountOriScale;
    Text sjCount;

    Text DiscountText;


    public bool openFlag;
    void Awake()
    {
        instance = this;
        // Caches the designed scale before collapsing to zero, because Show scales back to it.
        oriScale = transform.localScale;
        transform.localScale = Vector3.zero;
        GetComponent<CanvasGroup>().alpha = 0;

        sjCount = transform.Find("Panel/GoldBG/Text").GetComponent<Text>();
        sjCountOriScale = sjCount.transform.localScale;

        DiscountText = transform.Find("Panel/DiscountIMG/Text").GetComponent<Text>();

    }

    public void Show()
    {
        refreshUI();

        sjCount.transform.DOScale(1.1f * sjCountOriScale, 0.1f).SetUpdate(true).OnComplete(() => {
            sjCount.transform.DOScale(sjCountOriScale, 0.1f).SetUpdate(true);
        });

        GetComponent<CanvasGroup>().blocksRaycasts = true;
        GetComponent<CanvasGroup>().DOFade(1f, 0.4f).SetUpdate(true);

        transform.DOScale(1.1f * oriScale,0.4f).SetUpdate(true).OnComplete(() =>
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
            transform.DOScale(Vector3.zero,0.4f).SetUpdate(true);
        });
        openFlag = false;
        // DetailView's flag is cleared too, since shopItemView ignores clicks while it is set.
        DetailView.instance.openFlag = false;
    }

    public void refreshUI()
    {
        sjCount.text = PlayerPrefs.GetInt("crystal").ToString();

        // A missing discount count reads as 3. At 0 or below, the badge's parent object is hidden
        // instead of showing the count.
        if (PlayerPrefs.GetInt(Constants.discount_count, 3) > 0)
            DiscountText.text = string.Format(LanguageManager.discount_show_title, PlayerPrefs.GetInt(Constants.discount_count, 3).ToString());
        else
            DiscountText.transform.parent.gameObject.SetActive(false);
    }
}
