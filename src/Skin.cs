/*
 * Per-item skin card that shows whether a sky or tunnel skin is owned, its price if it is not, and
 * whether it is the skin in use. The category comes from the name of the fourth ancestor, and the
 * item's sibling index selects its entry in the Constants unlock and price arrays.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp.ToTheFuture.Scripts;

public class Skin : MonoBehaviour
{
    public static Skin instance;
    Image priceImage;
    Text priceText;
    Text ownOrNot;
    Image currentUsingImg;
    void Awake()
    {
        instance = this;
        priceImage = transform.Find("GoldBG/CostTip/SHUIJI").GetComponent<Image>();
        priceText = transform.Find("GoldBG/CostTip/Text").GetComponent<Text>();
        ownOrNot = transform.Find("GoldBG/ownCount").GetComponent<Text>();
        currentUsingImg = transform.Find("GoldBG/currentUsed").GetComponent<Image>();
    }

    public void refreshUI()
    {
        string HasOwn = LanguageManager.HasOwn;
        string HasNotOwn= LanguageManager.HasNotOwn;

        // Any fourth-ancestor name other than "SkySkin" is treated as a tunnel skin.
        if (transform.parent.parent.parent.parent.name == "SkySkin")
        {
            // The in-use marker compares the saved skin key with this GameObject's name, so item
            // names must equal the stored skin values.
            if (PlayerPrefs.GetString(Constants.SKY_SKIN) == name)
            {
                currentUsingImg.enabled = true;
            }
            else
                currentUsingImg.enabled = false;
            
            //check whether sky skin is unlocked
            if (Constants.sky_skin_unlocked[transform.GetSiblingIndex()] == 1)
            {
                //already have,delete the tip
                priceImage.enabled = false;
                // Reached when the unlock entry at this sibling index is 1. Sibling order must
                // match the order of the unlock and price arrays: for example, the third child
                // reads index 2.
                priceText.text = String.Empty;
                ownOrNot.text = HasOwn;
            }
            else
            {
                //sky skin not unlocked yet, show the price
                priceText.text = Constants.sky_skin_prices[transform.GetSiblingIndex()].ToString();
                // The price comes from the same sibling index, so reordering children changes
                // which price and unlock state a card shows.
                ownOrNot.text = HasNotOwn;
            }
        }
        else
        {
            // Same checks as the sky branch, against the tunnel key and the tunnel arrays.
            if (PlayerPrefs.GetString(Constants.TUNNEL_SKIN) == name)
            {
                currentUsingImg.enabled = true;
            }
            else
                currentUsingImg.enabled = false;
            
            //check whether tunnel skin is unlocked
            if (Constants.tunnel_skin_unlocked[transform.GetSiblingIndex()] == 1)
            {
                //already unlocked,delete the tip
                priceImage.enabled = false;
                priceText.text = String.Empty;
                ownOrNot.text = HasOwn;
            }
            else
            {
                //tunnel skin not unlocked yet, show the price
                priceText.text = Constants.tunnel_skin_prices[transform.GetSiblingIndex()].ToString();
                ownOrNot.text = HasNotOwn;
            }
        }
    }
}
