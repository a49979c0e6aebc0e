using UnityEngine;

/// <summary>
/// 道具球：index 为 LineColorView 的效果序号
/// </summary>
public class BallObject : MonoBehaviour
{
    public int index;

    public void makeEffect()
    {
        StartEffect(index);
        Destroy(gameObject);
    }

    /// <summary>
    /// Starts the ball's effect unless one is running.
    /// </summary>
    public static void StartEffect(int index)
    {
        if (!BagView.instance.runningFlag)
        {
            BagView.instance.runningFlag = true;
            LineColorView.instance.beginUsingEffect(index);
        }
    }
}
