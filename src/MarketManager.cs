/*
 * Removes or hides UI objects once, based on the "market" string stored in PlayerPrefs, and then
 * destroys its own GameObject. Update calls WaitAndDestroy every frame. While the stored value
 * reads empty, it keeps rereading it. On the first frame the value is non-empty, it applies the
 * rules and sets AlreadyChecked, and on the next frame it destroys itself.
 */
using UnityEngine;
using AssemblyCSharp.ToTheFuture.Scripts.Utility;
using VelnoLia.TunnelRush;
using VelnoLia;
using DG.Tweening;
using System;

public class MarketManager : MonoBehaviour {

    public static MarketManager instance;

    string market = string.Empty;
    bool AlreadyChecked = false;

    void Awake()
    {
        instance = this;
    }

	void Start () {
		
	}
	
	void Update () {

        WaitAndDestroy();
    }

    void WaitAndDestroy()
    {

        if (!AlreadyChecked)
        {
            if (market == string.Empty)
            {
                // A missing key reads as an empty string, so polling repeats every frame until a
                // value is stored.
                market = PlayerPrefs.GetString("market");
            }
            else
            {

                //根据渠道字段控制
                if (!market.Equals("tencent") && !market.Equals("samsung"))
                {
                    // The rules are checked independently; for example, "tencent" keeps the share
                    // objects but still loses MoreGame and the About objects, because it is not
                    // "telecom".
                    DestroyImmediate(GameObject.Find("ShareButton"));
                    DestroyImmediate(GameObject.Find("TBonusTip"));
                }

                if (!market.Equals("telecom"))
                {
                    DestroyImmediate(GameObject.Find("MoreGame"));
                    DestroyImmediate(GameObject.Find("AboutView"));
                    DestroyImmediate(GameObject.Find("About"));
                }

                if (market.Equals("huawei") || market.Equals("4399") || market.Equals("vivo"))
                {
                    // WatchBG is hidden and made unclickable through its CanvasGroup rather than
                    // destroyed.
                    GameObject.Find("Canvas").transform.Find("LevelChooseMenu/Panel/WatchBG").gameObject.GetComponent<CanvasGroup>().alpha = 0;
                    GameObject.Find("Canvas").transform.Find("LevelChooseMenu/Panel/WatchBG").gameObject.GetComponent<CanvasGroup>().blocksRaycasts = false;//禁用
                }

                AlreadyChecked = true;
            }

        }

        else
        {
            DestroyImmediate(gameObject);
        }

    }
    

    public void CheckMarketAndMakeAction()
    {
    }
}
