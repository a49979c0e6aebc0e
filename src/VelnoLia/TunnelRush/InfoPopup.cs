using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace VelnoLia.TunnelRush
{
    /// <summary>
    /// Short message on screen. Its tweens ignore Time.timeScale.
    /// </summary>
    public class InfoPopup : MonoBehaviour
    {
        Text message;

        void Awake()
        {
            message = transform.Find("Text").GetComponent<Text>();
            GetComponent<CanvasGroup>().alpha = 0;
        }

        /// <summary>
        /// Fades in over fade, stays for seconds (a fade to the alpha it already has), then fades out.
        /// </summary>
        public void ShowMessage(string text, float seconds, float fade)
        {
            CanvasGroup group = GetComponent<CanvasGroup>();
            message.text = text;
            group.DOKill();
            group.DOFade(1, fade).SetUpdate(true).OnComplete(() =>
            {
                group.DOFade(1, seconds).SetUpdate(true).OnComplete(() =>
                {
                    group.DOFade(0, fade).SetUpdate(true);
                });
            });
        }
    }
}
