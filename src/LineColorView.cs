/*
 * Runs one timed power-up effect at a time. beginUsingEffect tints this Image, starts the effect
 * through effectManager with begin 0 and starts a looping fade of the CanvasGroup. Update counts
 * the effect timer down; when it runs out, it kills the fade, hides the overlay and calls
 * effectManager with begin 1 for the same curindex to undo the effect. Update also eases the main
 * camera's blur, saturation and brightness toward target values, where -1 means no target. Other
 * scripts reach this object through the static instance, which is set only once Awake has run.
 */
using UnityEngine;
using VelnoLia;
using UnityEngine.UI;
using DG.Tweening;
using VelnoLia.TunnelRush;

public class LineColorView : MonoBehaviour
{
    /// <summary>
    /// Set to the most recently awakened LineColorView.
    /// </summary>
    public static LineColorView instance;

    /// <summary>
    /// True while an effect's countdown is running; Update ends the effect when the countdown
    /// expires.
    /// </summary>
    public bool lastEffectFlag = false;
    /// <summary>
    /// Seconds left on the current effect, or -1 when idle.
    /// </summary>
    public float timer = -1;
    /// <summary>
    /// Index of the active effect, kept so the timeout undoes the same effect that was started.
    /// </summary>
    public int curindex = -1;

    public bool beginMoHuFlag = false;
    /// <summary>
    /// Target blur factor, or -1 for no target.
    /// </summary>
    public float toMoHu = -1;
    public bool beginJianSuFlag = false;
    /// <summary>
    /// Target camera saturation, or -1 for no target.
    /// </summary>
    public float toJianSu = -1;
    bool beginYouLinFlag = false;
    /// <summary>
    /// Target camera brightness, or -1 for no target.
    /// </summary>
    float toYouLin = -1;

    

    /// <summary>
    /// One tint per effect index from 0 to 4; beginUsingEffect indexes this array, so an index
    /// outside that range throws there.
    /// </summary>
    public Color32[] totalEffectColor = new Color32[5]
    {
        new Color32(103,242,255,255),
        new Color32(255,114,114,255),
        new Color32(114,255,115,255),
        new Color32(224,114,255,255),
        new Color32(255,251,107,255)
    };

    void Awake()
    {
        instance = this;
    }
    void Update()
    {
        if (lastEffectFlag)
        {
            // The effect ends on the first frame where the subtracted frame time brings the timer
            // to 0 or below.
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                // Killing the tweens first stops alphaAnim's OnComplete chain from starting
                // another fade after alpha is forced to 0.
                GetComponent<CanvasGroup>().DOKill();
                GetComponent<CanvasGroup>().alpha = 0;
                timer = -1;
                lastEffectFlag = false;

                effectManager(curindex, 1);
            }
        }

        // Eases the camera blur toward toMoHu by 0.1 per second, stopping on it; -1 means no target
        // is set. Once the value equals the target, the else branch clears the flag.
        if (toMoHu != -1 && beginMoHuFlag)
        {
            if (toMoHu > GameObject.Find("Main Camera").GetComponent<RadialBlurEffect>().blurFactor)
            {
                GameObject.Find("Main Camera").GetComponent<RadialBlurEffect>().blurFactor = Mathf.Min(toMoHu, GameObject.Find("Main Camera").GetComponent<RadialBlurEffect>().blurFactor + Time.deltaTime / 10);
            }
            else if (toMoHu < GameObject.Find("Main Camera").GetComponent<RadialBlurEffect>().blurFactor)
            {
                GameObject.Find("Main Camera").GetComponent<RadialBlurEffect>().blurFactor = Mathf.Max(toMoHu, GameObject.Find("Main Camera").GetComponent<RadialBlurEffect>().blurFactor - Time.deltaTime / 10);
            }
            else
            {
                toMoHu = -1;
                beginMoHuFlag = false;
            }
        }

        // Same easing as the blur, but at 0.5 per second; moving from 1 down to 0.4 takes about
        // 1.2 seconds of frames.
        if(toJianSu != -1 && beginJianSuFlag)
        {
            if(toJianSu > GameObject.Find("Main Camera").GetComponent<BrightnessSaturationAndContrast>().saturation)
            {
                GameObject.Find("Main Camera").GetComponent<BrightnessSaturationAndContrast>().saturation = Mathf.Min(toJianSu, GameObject.Find("Main Camera").GetComponent<BrightnessSaturationAndContrast>().saturation + Time.deltaTime / 2);
            }else if(toJianSu < GameObject.Find("Main Camera").GetComponent<BrightnessSaturationAndContrast>().saturation)
            {
                GameObject.Find("Main Camera").GetComponent<BrightnessSaturationAndContrast>().saturation = Mathf.Max(toJianSu, GameObject.Find("Main Camera").GetComponent<BrightnessSaturationAndContrast>().saturation - Time.deltaTime / 2);
            }
            else
            {
                // Min and Max clamp the value exactly onto the target, so equality is reached and
                // this branch clears the target on the following frame.
                toJianSu = -1;
                beginJianSuFlag = false;
            }
        }

        // Brightness eases at 0.5 per second; rising from 1 to 3 takes about 4 seconds.
        if(toYouLin != -1 && beginYouLinFlag)
        {
            if(toYouLin > GameObject.Find("Main Camera").GetComponent<BrightnessSaturationAndContrast>().brightness)
            {
                GameObject.Find("Main Camera").GetComponent<BrightnessSaturationAndContrast>().brightness = Mathf.Min(toYouLin, GameObject.Find("Main Camera").GetComponent<BrightnessSaturationAndContrast>().brightness + Time.deltaTime / 2);
            }else if(toYouLin < GameObject.Find("Main Camera").GetComponent<BrightnessSaturationAndContrast>().brightness)
            {
                GameObject.Find("Main Camera").GetComponent<BrightnessSaturationAndContrast>().brightness = Mathf.Max(toYouLin, GameObject.Find("Main Camera").GetComponent<BrightnessSaturationAndContrast>().brightness - Time.deltaTime / 2);
            }
            else
            {
                toYouLin = -1;
                beginYouLinFlag = false;
            }
        }
    }
    /// <summary>
    /// Precondition: index is 0 to 4. curindex is stored before the effect starts so that the
    /// timeout in Update undoes this same effect.
    /// </summary>
    public void beginUsingEffect(int index)
    {
        curindex = index;

        GetComponent<Image>().color = totalEffectColor[index];

        effectManager(index, 0);
        alphaAnim();
    }

    /// <summary>
    /// Fades to 1 over 0.7 seconds, back to 0 over 0.7 seconds, then calls itself, giving a
    /// 1.4-second pulse that repeats until DOKill in Update stops it.
    /// </summary>
    private void alphaAnim()
    {
        GetComponent<CanvasGroup>().DOFade(1, 0.7f).OnComplete(() => {
            GetComponent<CanvasGroup>().DOFade(0, 0.7f).OnComplete(()=> {
                alphaAnim();
            });
            });
    }

    /// <summary>
    /// Overwrites any countdown already in progress.
    /// </summary>
    public void BeginLastEffectTimer(float time)
    {
        timer = time;
        lastEffectFlag = true;
    }

    

    /// <summary>
    /// begin 0 starts effect index and begin 1 undoes it; other values of begin do nothing. Each
    /// start sets a duration and, for most effects, a PlayerControl flag or a camera target that
    /// the matching undo branch resets.
    /// </summary>
    public void effectManager(int index,int begin)
    {

        if (begin == 0) {
            string effectMessage = GetLaunchRole(index);
            // Effect 0 lasts 10 seconds and blurs the camera toward 0.03; the undo branch eases
            // the blur back to 0.
            if(index == 0)
            {
                BeginLastEffectTimer(10);
                GameObject.Find("InfoPopup").GetComponent<InfoPopup>().ShowMessage(effectMessage, 2f, 0.3f);

                GameObject.Find("PlayerControl").GetComponent<PlayerControl>().acBallUsingFlag = true;

                toMoHu = 0.03f;
                beginMoHuFlag = true;

            }
            if(index == 1)
            {
                // Effect 1 lasts only 1.4 seconds; its work is done at once by the sound, shake,
                // flash and obstacle removal below.
                BeginLastEffectTimer(1.4f);
                GameObject.Find("InfoPopup").GetComponent<InfoPopup>().ShowMessage(effectMessage, 2f, 0.3f);
                SoundManager.PlaySfx("Explosion");
                Camera.main.SendMessage("Shake", 0.5f, SendMessageOptions.DontRequireReceiver);
                GameManager.FlashScreen(2);

                // Removes every object tagged obstacle at the moment of use; obstacles spawned
                // later are not affected.
                GameObject[] obstacleObj = GameObject.FindGameObjectsWithTag("obstacle");
                for (int i = 0; i < obstacleObj.Length; i++)
                {
                    GameObject.DestroyImmediate(obstacleObj[i].gameObject);
                }

            }
            if(index == 2)
            {
                BeginLastEffectTimer(10);
                GameObject.Find("InfoPopup").GetComponent<InfoPopup>().ShowMessage(effectMessage, 2f, 0.3f);

                GameObject.Find("PlayerControl").GetComponent<PlayerControl>().reBallUsingFlag = true;

                // Effect 2 lowers saturation toward 0.4; the undo branch restores it to 1.
                toJianSu = 0.4f;
                beginJianSuFlag = true;
            }
            if (index == 3)
            {
                BeginLastEffectTimer(10);
                GameObject.Find("InfoPopup").GetComponent<InfoPopup>().ShowMessage(effectMessage, 2f, 0.3f);

                GameObject.Find("PlayerControl").GetComponent<PlayerControl>().spBallUsingFlag = true;

                // Effect 3 raises brightness toward 3; the undo branch returns it to 1.
                toYouLin = 3;
                beginYouLinFlag = true;
            }
            if(index == 4)
            {
                BeginLastEffectTimer(10);
                GameObject.Find("InfoPopup").GetComponent<InfoPopup>().ShowMessage(effectMessage, 2f, 0.3f);

                GameObject.Find("PlayerControl").GetComponent<PlayerControl>().movBallUsingFlag = true;

            }

        } else if(begin == 1)
        {

            // Each undo branch clears BagView.instance.runningFlag, so BagView must have an
            // instance whenever an effect ends.
            if (index == 0)
            {
                GameObject.Find("PlayerControl").GetComponent<PlayerControl>().acBallUsingFlag = false;

                toMoHu = 0f;
                beginMoHuFlag = true;

                BagView.instance.runningFlag = false;
            }
            if (index == 1)
            {
                // Effect 1 set no PlayerControl flag or camera target, so its undo only clears the
                // running flag.
                BagView.instance.runningFlag = false;

            }
            if (index == 2)
            {
                GameObject.Find("PlayerControl").GetComponent<PlayerControl>().reBallUsingFlag = false;

                toJianSu = 1f;
                beginJianSuFlag = true;

                BagView.instance.runningFlag = false;
            }
            if (index == 3)
            {
                GameObject.Find("PlayerControl").GetComponent<PlayerControl>().spBallUsingFlag = false;

                toYouLin = 1;
                beginYouLinFlag = true;

                BagView.instance.runningFlag = false;
            }
            if (index == 4)
            {
                GameObject.Find("PlayerControl").GetComponent<PlayerControl>().movBallUsingFlag = false;

                // On undo, effect 4 puts the player back at y = -8 inside the tunnel or y = 12
                // outside it.
                if (GameObject.Find("PlayerControl").GetComponent<PlayerControl>().InsideTunnel)
                {
                    GameObject.Find("PlayerControl").transform.localPosition = new Vector3(0f, -8f, 0f);
                }
                else
                {
                    GameObject.Find("PlayerControl").transform.localPosition = new Vector3(0f, 12f, 0f);
                }

                BagView.instance.runningFlag = false;
            }
            
        }
    }

    /// <summary>
    /// Only the timer is reset. While lastEffectFlag is still true, the next Update subtracts frame
    /// time from -1, which ends and undoes the current effect on that frame.
    /// </summary>
    public void effectReset()
    {
        timer = -1;
    }

    /// <summary>
    /// Builds the popup text as the Launch word, the ball role for index, and " !".
    /// </summary>
    private string GetLaunchRole(int index)
    {
        return LanguageManager.Launch + " " + LanguageManager.ball_roles[index] + " !";
    }


}
