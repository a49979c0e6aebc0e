using UnityEngine;

namespace VelnoLia.TunnelRush
{
    /// <summary>
    /// 隧道段，皮肤改变其材质
    /// </summary>
    public class LevelBlock : MonoBehaviour
    {
    }
}
