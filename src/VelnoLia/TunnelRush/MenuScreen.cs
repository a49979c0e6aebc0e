/*
 * Gives menu screens a base that starts invisible and click-through. Show fades the screen in,
 * makes it take clicks, and calls an optional callback once the fade completes.
 */
using UnityEngine;
using DG.Tweening;

namespace VelnoLia.TunnelRush
{
    public enum TransitionDirection
    {
        Forward
    }

    public class SimpleTween
    {
        public delegate void Callback();
    }

    /// <summary>
    /// A screen of the menu: hidden until Show fades its CanvasGroup in.
    /// </summary>
    public class MenuScreen : MonoBehaviour
    {
        protected virtual void Awake()
        {
            GetComponent<CanvasGroup>().alpha = 0;
            GetComponent<CanvasGroup>().blocksRaycasts = false;
        }

        public virtual void Show(float fade, TransitionDirection direction = TransitionDirection.Forward, SimpleTween.Callback callback = null)
        {
            // Raycasts are enabled before the fade starts, so the screen takes input while it is
            // still transparent.
            GetComponent<CanvasGroup>().blocksRaycasts = true;
            GetComponent<CanvasGroup>().DOFade(1, fade).OnComplete(() =>
            {
                if (callback != null) callback();
            });
        }
    }
}
