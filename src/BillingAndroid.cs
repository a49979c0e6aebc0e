/*
 * Connects payments and video ads to the Android side. Outgoing calls go through CallAndroid as a
 * method name plus a JSON string, and payment results come back as JSON to PayCallback. Pay
 * describes a product by its index in product_ids, and PayCallback uses the same index either to
 * credit crystals or to resume play with a ball.
 */
using System;
using UnityEngine;
using VelnoLia.TunnelRush;
using AssemblyCSharp.ToTheFuture.Scripts;

/// <summary>
/// 安卓端调用：支付、视频。支付结果由安卓端通过 PayCallback 返回
/// </summary>
public class BillingAndroid : MonoBehaviour
{
    public static BillingAndroid Instance;

    void Awake()
    {
        Instance = this;
    }

    public static void CallAndroid(string method, string json)
    {
        // Off Android nothing is sent, so Pay and ShowVideo do nothing there.
        if (Application.platform != RuntimePlatform.Android) return;
        using (AndroidJavaClass bridge = new AndroidJavaClass("com.prireria.game.space.UnityBridge"))
        {
            bridge.CallStatic(method, json);
        }
    }

    public void ShowVideo()
    {
        CallAndroid("showVideo", "{}");
    }

    public void Pay(string productId)
    {
        int index = Array.IndexOf(Constants.product_ids, productId);
        Order order = new Order();
        order.requestId = Guid.NewGuid().ToString("N");
        order.userId = NetManager.user_id;
        order.product = new Product();
        order.product.productId = productId;
        // Indices 0 to 8 are crystal packs, so crystal_pack_1 gives "200" followed by the crystal
        // word; indices 9 and up are balls, and ball_0 maps to ball_names[0].
        order.product.productName = index < 9 ? Constants.product_crystals[index] + LanguageManager.crystal_name : LanguageManager.ball_names[index - 9];
        order.product.productPrice = Constants.product_android_prices[index];
        CallAndroid("pay", JsonUtility.ToJson(order));
    }

    /// <summary>
    /// 支付结果：errmsg 不为空即未支付。水晶包加水晶，道具球复活并发动
    /// </summary>
    public void PayCallback(string json)
    {
        Order order = JsonUtility.FromJson<Order>(json);
        if (!string.IsNullOrEmpty(order.errmsg))
        {
            GameManager.ShowInfo(LanguageManager.pay_failed);
            return;
        }
        GameManager.ShowInfo(LanguageManager.pay_success);
        int index = Array.IndexOf(Constants.product_ids, order.product.productId);
        if (index < 9)
        {
            PlayerPrefs.SetInt("crystal", PlayerPrefs.GetInt("crystal", 0) + Constants.product_crystals[index]);
            LevelChooseMenu.instance.refreshUI();
            PayYourMoneyView.instance.refreshUI();
            return;
        }
        GameObject.Find("PlayerControl").GetComponent<PlayerControl>().Revive();
        GameManager.CurrentState = GameManager.GameState.Playing;
        OnGameBoughtView.instance.Hide();
        // For example, ball_2 is index 11, so effect 2 starts, unless another effect is already
        // running.
        BallObject.StartEffect(index - 9);
    }
}
