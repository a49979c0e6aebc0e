/*
 * Holds the single flag that stops a second ball effect from starting.
 */
using UnityEngine;

/// <summary>
/// 道具背包。runningFlag：有道具效果正在进行
/// </summary>
public class BagView : MonoBehaviour
{
    public static BagView instance;

    public bool runningFlag = false;

    void Awake()
    {
        instance = this;
    }
}
