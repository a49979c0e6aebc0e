using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using AssemblyCSharp.ToTheFuture.Scripts;

/// <summary>
/// 游戏说明：只显示一次，之后移除
/// </summary>
public class DescOnceView : MonoBehaviour
{
    public static DescOnceView instance;

    void Awake()
    {
        instance = this;
        GetComponent<CanvasGroup>().alpha = 0;
        transform.Find("Text").GetComponent<Text>().text = LanguageManager.game_desc;
    }

    /// <summary>
    /// Fades in, stays 3 s (a fade to the alpha it already has), fades out and is destroyed.
    /// </summary>
    public void Play()
    {
        if (PlayerPrefs.GetInt(Constants.desc_once_played, 0) == 1)
        {
            Destroy(gameObject);
            return;
        }
        PlayerPrefs.SetInt(Constants.desc_once_played, 1);
        CanvasGroup group = GetComponent<CanvasGroup>();
        group.DOFade(1, 0.3f).OnComplete(() =>
        {
            group.DOFade(1, 3f).OnComplete(() =>
            {
                group.DOFade(0, 0.3f).OnComplete(() => Destroy(gameObject));
            });
        });
    }
}
