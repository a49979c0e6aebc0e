using UnityEngine;

/// <summary>
/// 径向模糊（相机特效，只保存参数）
/// </summary>
public class RadialBlurEffect : MonoBehaviour
{
    public float blurFactor = 0f;
}
