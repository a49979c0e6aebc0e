/*
 * Carries out the shop's buy-or-use action for the selected item and keeps the Skin cells'
 * displays current. A crystal pack goes to Android billing. A skin is paid from the crystal count
 * in PlayerPrefs, and its unlock is stored both in PlayerPrefs and in the in-memory array. The
 * skin is then selected, and the skin manager and every cell are refreshed.
 */
using UnityEngine;
using AssemblyCSharp.ToTheFuture.Scripts;

/// <summary>
/// 商店：购买或使用当前选中的物品
/// </summary>
public class ShopMenu : MonoBehaviour
{
    public static ShopMenu instance;

    //当前选中的物品
    public GameObject currentOpenBallMenu;

    //当前显示的商店页面
    public GameObject currentOpenShopMenu;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        refreshSkins();
    }

    /// <summary>
    /// A crystal pack is paid through billing. A skin card is used when owned, else bought with its
    /// crystal price, else the crystal popup opens.
    /// </summary>
    public void boughtCurrentChoosenItem()
    {
        if (DetailView.instance.switchBoughtIndex == 1)
        {
            // The billing result comes back later, so no crystal or skin state changes here.
            BillingAndroid.Instance.Pay(Constants.product_ids[DetailView.instance.switchSJ]);
            return;
        }
        Skin skin = currentOpenBallMenu.GetComponent<Skin>();
        if (skin == null) return;

        // The name of the fourth ancestor decides between the sky and tunnel sets, so each cell's
        // place in the hierarchy is a precondition. The cell's sibling index must also match its
        // position in the id, price and unlocked arrays.
        bool sky = skin.transform.parent.parent.parent.parent.name == "SkySkin";
        int index = skin.transform.GetSiblingIndex();
        string[] ids = sky ? Constants.sky_skin_ids : Constants.tunnel_skin_ids;
        int[] unlocked = sky ? Constants.sky_skin_unlocked : Constants.tunnel_skin_unlocked;
        if (unlocked[index] != 1)
        {
            int price = (sky ? Constants.sky_skin_prices : Constants.tunnel_skin_prices)[index];
            int crystal = PlayerPrefs.GetInt("crystal", 0);
            if (crystal < price)
            {
                PayYourMoneyView.instance.Show();
                return;
            }
            // With 120 crystals and a price of 100, the saved count becomes 20 before the unlock
            // is stored.
            PlayerPrefs.SetInt("crystal", crystal - price);
            PlayerPrefs.SetInt(ids[index], 1);
            // The array is checked at the start of the next purchase, so updating it here makes
            // that skin count as owned without reading PlayerPrefs again.
            unlocked[index] = 1;
            LevelChooseMenu.instance.refreshUI();
        }
        PlayerPrefs.SetString(sky ? Constants.SKY_SKIN : Constants.TUNNEL_SKIN, ids[index]);
        SkinManager.instance.refreshCurrentSkin();
        refreshSkins();
    }

    void refreshSkins()
    {
        foreach (Skin skin in GetComponentsInChildren<Skin>())
        {
            skin.refreshUI();
        }
    }
}
