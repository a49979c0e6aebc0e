/*
 * Keeps the play state in a static field shared by the whole game and starts each session by
 * fading in the level menu. Its static helpers find scene objects by name on each call: an info
 * message, a screen flash, and the crash flow that pauses play and offers a randomly chosen ball.
 */
using UnityEngine;
using DG.Tweening;

namespace VelnoLia.TunnelRush
{
    public class GameManager : MonoBehaviour
    {
        public enum GameState
        {
            Playing,
            Paused
        }

        public static GameState CurrentState = GameState.Playing;

        //奖励关卡标记
        public bool FlagInsCrystal;
        public bool FlagItemsInBag;
        public float TimerForBonusLevel;

        void Awake()
        {
            // Static fields outlive a scene, so Awake resets the state to Playing on each load.
            CurrentState = GameState.Playing;
        }

        void Start()
        {
            LevelChooseMenu.instance.Show(0.3f);
        }

        public static void ShowInfo(string msg)
        {
            GameObject.Find("InfoPopup").GetComponent<InfoPopup>().ShowMessage(msg, 2f, 0.3f);
        }

        /// <summary>
        /// The screen overlay flashes to full and fades out over t seconds.
        /// </summary>
        public static void FlashScreen(float t)
        {
            CanvasGroup flash = GameObject.Find("FlashScreen").GetComponent<CanvasGroup>();
            flash.DOKill();
            flash.alpha = 1;
            flash.DOFade(0, t);
        }

        /// <summary>
        /// 撞毁：暂停并提供购买道具球继续游戏
        /// </summary>
        public static void OnGameContinue()
        {
            CurrentState = GameState.Paused;
            // The integer Random.Range excludes its upper bound, so the index stays inside
            // ball_names.
            OnGameBoughtView.instance.Show(Random.Range(0, LanguageManager.ball_names.Length));
        }

        public void OnContinuePayCrystal(string productId)
        {
            BillingAndroid.Instance.Pay(productId);
        }
    }
}
