/*
 * Holds the camera's brightness and saturation factors, each starting at 1.
 */
using UnityEngine;

/// <summary>
/// 亮度、饱和度（相机特效，只保存参数）
/// </summary>
public class BrightnessSaturationAndContrast : MonoBehaviour
{
    public float brightness = 1f;
    public float saturation = 1f;
}
