/*
 * Popup offering to buy a ball during play. Awake hides it by making it transparent and scaling it
 * to zero. Show records the ball index, fills in the text and pops the panel in with a slight
 * overshoot; BuyBall passes the matching product id to GameManager; Hide reverses the animation.
 * Each tween uses SetUpdate(true), so it runs on unscaled time and still plays while the time
 * scale is 0.
 */
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine;

public class OnGameBoughtView : MonoBehaviour {

    public static OnGameBoughtView instance;

    private Text des;
    private Vector3 OriScale;

    private int ItemIndex = -1;

    void Awake()
    {
        instance = this;
        des = transform.Find("des").GetComponent<Text>();
        OriScale = transform.localScale;

        GetComponent<CanvasGroup>().alpha = 0;
        transform.localScale = Vector3.zero;
    }

    public void Show(int index)
    {
        ItemIndex = index;

        // The price always comes from entry 13 of the price list, whatever the ball; the ball's
        // name is appended after the formatted tip.
        des.text = string.Format(LanguageManager.ongame_bought_tip, AssemblyCSharp.ToTheFuture.Scripts.Constants.product_android_prices[13]) + LanguageManager.ball_names[index];

        GetComponent<CanvasGroup>().blocksRaycasts = true;

        GetComponent<CanvasGroup>().DOFade(1, 0.3f).SetUpdate(true);

        transform.DOScale(1.1f * OriScale, 0.3f).SetUpdate(true).OnComplete(() =>
        {
            transform.DOScale(OriScale, 0.1f).SetUpdate(true);
        });
    }

    public void BuyBall()
    {
        // Ball indices map to products starting at offset 9; for example, ball 0 buys
        // product_ids[9].
        GameObject.Find("GameManager").GetComponent<VelnoLia.TunnelRush.GameManager>().OnContinuePayCrystal(AssemblyCSharp.ToTheFuture.Scripts.Constants.product_ids[ItemIndex + 9]);
    }

    

	public void Hide()
    {
        VelnoLia.SoundManager.PlaySfx("ButtonPress");

        // Input is blocked immediately, so the panel stops taking clicks while it fades out.
        GetComponent<CanvasGroup>().blocksRaycasts = false;

        GetComponent<CanvasGroup>().DOFade(0, 0.3f).SetUpdate(true);

        transform.DOScale(1.1f * OriScale, 0.1f).SetUpdate(true).OnComplete(() =>
        {
            transform.DOScale(Vector3.zero, 0.3f).SetUpdate(true);
        });

    }
}
