/// <summary>
/// Holds two public static ingot counters, both starting at 1.
/// </summary>
public class GameData : UnityEngine.MonoBehaviour
{
    public static int ContinueGameNeedIngot = 1;
    public static int ContinueGameRestIngot = 1;
    private void Awake()
    {
    }
}
