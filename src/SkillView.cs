/*
 * Acts as the scene-wide holder of the skill flags and flashes a full overlay in a given color
 * that fades out over one second.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 技能状态与技能特效
/// </summary>
public class SkillView : MonoBehaviour
{
    public static SkillView instance;

    public bool Skill0Active = false;
    public bool Skill2Running = false;

    //每个技能的特效颜色
    public Color32[] ActiveColors;

    void Awake()
    {
        instance = this;
        GetComponent<CanvasGroup>().alpha = 0;
    }

    public void SkillEffectShowAnim(Color color)
    {
        GetComponent<Image>().color = color;
        // Killing the running fade first lets a new flash restart from full alpha instead of
        // fighting the old tween.
        GetComponent<CanvasGroup>().DOKill();
        GetComponent<CanvasGroup>().alpha = 1;
        GetComponent<CanvasGroup>().DOFade(0, 1f);
    }
}
