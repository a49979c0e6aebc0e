/*
 * Forwards any message to Unity's Debug.Log under a lowercase static name.
 */
using UnityEngine;

public class MyDebug
{
    public static void print(object message)
    {
        Debug.Log(message);
    }
}
