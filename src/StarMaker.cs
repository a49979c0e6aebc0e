/*
 * While the game is playing and the player is above height 10, spawns a burst of stars under this
 * object every 0.4 seconds.
 */
using VelnoLia.TunnelRush;
using AssemblyCSharp.ToTheFuture.Scripts;
using UnityEngine;

/// <summary>
/// 星星制造器
/// </summary>
public class StarMaker : MonoBehaviour
{
    public static StarMaker instance;

    public GameObject[] Stars;

    private float timer;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (GameManager.CurrentState != GameManager.GameState.Playing)
            return;

        // With no PlayerControl in the scene, the height check is skipped and stars keep spawning.
        if(GameObject.Find("PlayerControl"))
        {
            if(GameObject.Find("PlayerControl").transform.localPosition.y <= 10f)
                return;
        }
        timer += Time.deltaTime;
        if (timer >= 0.4f)
        {
            MakeStar();
            timer = 0;
        }
    }

    //制造随机星星
    void MakeStar()
    {
        // The int overload excludes the upper bound, so each burst has 1 to 6 stars, all from the
        // first prefab.
        int smallStarNums = Random.Range(1, 7);
        for (int i = 0; i < smallStarNums; i++)
        {
            Instantiate(Stars[0], this.transform);
        }
        
    }

    
}
