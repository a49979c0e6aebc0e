/*
 * Collecting a crystal plays its sound, adds one to the saved crystal count, refreshes the menu
 * and removes the crystal.
 */
using UnityEngine;
using VelnoLia;

/// <summary>
/// 水晶：收集后水晶加一
/// </summary>
public class CrystalObj : MonoBehaviour
{
    public void MakeEffect()
    {
        SoundManager.PlaySfx("Crystal");
        PlayerPrefs.SetInt("crystal", PlayerPrefs.GetInt("crystal", 0) + 1);
        LevelChooseMenu.instance.refreshUI();
        Destroy(gameObject);
    }
}
