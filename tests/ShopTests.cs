/*
 * Checks the shop and purchase views: level details, crystal packs paid through the Phone stub,
 * the crystal popups, and the sky and tunnel skin pages. Clicks and taps go through Game.Type.
 * Results are read from crystals in PlayerPrefs, view alphas and texts, the skybox and the level
 * blocks' material.
 */
using AssemblyCSharp.ToTheFuture.Scripts;
using UnityEngine;
using UnityEngine.UI;
using VelnoLia.TunnelRush;
using Xunit;

public class ShopTests
{
    const string Skins = "Canvas/ShopMenu/SkinPanel/";
    const string SkyCards = Skins + "SkySkin/SkySkinView/Viewport/Content/";
    const string TunnelCards = Skins + "TunnelSkin/TunnelSkinView/Viewport/Content/";

    [Fact]
    public void LevelItemOpensItsDetail_AndBlocksOtherClicksUntilClosed()
    {
        Game.Start();
        Game.Type("wait 1\nclick Canvas/LevelChooseMenu/Panel/OriLevelList/c2_Level\nwait 0.5");
        // c2 is the second level of list 0, so its name is level_names[0][1].
        Assert.Equal(LanguageManager.level_names[0][1], Game.Text("Canvas/DetailView/Name"));
        Assert.Equal(1f, Game.Alpha("DetailView"));
        Game.Type("click Canvas/LevelChooseMenu/Panel/OriLevelList/c3_Level\ntap Canvas/LevelChooseMenu CloseLevelSkillView");
        // While the detail view is open, other clicks and taps do not replace it.
        Assert.Equal(LanguageManager.level_names[0][1], Game.Text("Canvas/DetailView/Name"));
        Game.Type("tap DetailView Hide\nclick Canvas/LevelChooseMenu/Panel/OriLevelList/c3_Level");
        // Hide releases that lock, so the next click opens c3.
        Assert.Equal(LanguageManager.level_names[0][2], Game.Text("Canvas/DetailView/Name"));
    }

    [Fact]
    public void CrystalPackIsNotPaid_UnlessATestMakesThePhonePay()
    {
        Game.Start("{\"crystal\": 7}");
        Game.Type("click Canvas/PayYourMoneyView/Panel/Packs/sj2/Buy\nwait 0.5");
        // Game.Start sets the phone to refuse payment, so the purchase fails and the 7 crystals
        // stay.
        Assert.Equal(LanguageManager.pay_failed, Game.Text("Canvas/InfoPopup/Text"));
        Assert.Equal(7, Game.Crystal);

        Phone.AnswerPaid(true);
        Game.Type("click Canvas/PayYourMoneyView/Panel/Packs/sj2/Buy\nwait 0.5");
        // Once the phone pays, sj2 adds product_crystals[2], and the view's own counter shows the
        // new total.
        Assert.Equal(7 + Constants.product_crystals[2], Game.Crystal);
        Assert.Equal((7 + Constants.product_crystals[2]).ToString(), Game.Text("Canvas/PayYourMoneyView/Panel/GoldBG/Text"));
    }

    [Fact]
    public void CrystalPopupsShowCrystals_OnlyOneHasTheBadge_HidingReleasesTheDetailLock()
    {
        Game.Start("{\"crystal\": 42, \"discount_count\": 2}");
        Game.Type("tap PayYourMoneyView Show\ntap SimpleBuyBallView Show\nwait 1");
        Assert.Equal(new[] { "42", "42" }, new[] { Game.Text("Canvas/PayYourMoneyView/Panel/GoldBG/Text"), Game.Text("Canvas/SimpleBuyBallView/Panel/GoldBG/Text") });
        // The saved discount_count of 2 fills the pay view's badge title.
        Assert.Equal(string.Format(LanguageManager.discount_show_title, 2), Game.Text("Canvas/PayYourMoneyView/Panel/DiscountIMG/Text"));
        Assert.Equal(1f, Game.Alpha("SimpleBuyBallView"));
        // openFlag is set by hand here, so hiding the pay view can be checked to clear it.
        DetailView.instance.openFlag = true;
        Game.Type("tap PayYourMoneyView Hide\nwait 1");
        Assert.False(DetailView.instance.openFlag);
        Assert.Equal(0f, Game.Alpha("PayYourMoneyView"));
    }

    [Fact]
    public void SkinPanelSwitchesBetweenSkyAndTunnelPages()
    {
        Game.Start();
        Assert.Equal(new[] { 1f, 0f }, new[] { Game.Alpha(Skins + "SkySkin/SkySkinView"), Game.Alpha(Skins + "TunnelSkin/TunnelSkinView") });
        // A card on the hidden tunnel page cannot be clicked until that page is switched in.
        Assert.Contains("blocked", Game.Type("click " + TunnelCards + "tunnel_1"));
        Game.Type("tap Canvas/ShopMenu/SkinPanel ChangeToTunnelSkin\nclick " + TunnelCards + "tunnel_1");
        Assert.Equal(new[] { 0f, 1f }, new[] { Game.Alpha(Skins + "SkySkin/SkySkinView"), Game.Alpha(Skins + "TunnelSkin/TunnelSkinView") });
        Assert.Equal(LanguageManager.tunnel_skin_names[1], Game.Text("Canvas/DetailView/Name"));
    }

    [Fact]
    public void LockedSkySkinIsBoughtWithCrystals_ThenUsed()
    {
        Game.Start("{\"crystal\": 400}");
        // With nothing saved, the default sky_0 is in use.
        Assert.Equal("sky_0", RenderSettings.skybox.name);
        Assert.Equal(Constants.sky_skin_prices[1].ToString(), Game.Text(SkyCards + "sky_1/GoldBG/CostTip/Text"));
        Game.Type("click " + SkyCards + "sky_1\ntap ShopMenu boughtCurrentChoosenItem");
        // Buying takes the card's price from the 400 crystals, and the level menu counter follows.
        Assert.Equal(400 - Constants.sky_skin_prices[1], Game.Crystal);
        Assert.Equal((400 - Constants.sky_skin_prices[1]).ToString(), Game.Text("Canvas/LevelChooseMenu/Panel/GoldBG/Text"));
        Assert.Equal(LanguageManager.HasOwn, Game.Text(SkyCards + "sky_1/GoldBG/ownCount"));
        Assert.True(Game.Get<Image>(SkyCards + "sky_1/GoldBG/currentUsed").enabled);
        // Only the bought skin carries the in-use mark; sky_0 loses it.
        Assert.False(Game.Get<Image>(SkyCards + "sky_0/GoldBG/currentUsed").enabled);
        Assert.Equal("sky_1", RenderSettings.skybox.name);

        Game.Restart();
        // Ownership and the chosen skybox survive a restart on the same prefs.
        Assert.Equal("sky_1", RenderSettings.skybox.name);
        Assert.Equal(LanguageManager.HasOwn, Game.Text(SkyCards + "sky_1/GoldBG/ownCount"));
    }

    [Fact]
    public void ShortOfCrystalsTheCrystalPopupOpens()
    {
        Game.Start("{\"crystal\": 10}");
        Game.Type("click " + SkyCards + "sky_2\ntap ShopMenu boughtCurrentChoosenItem\nwait 1");
        // With 10 crystals, sky_2 is not bought: the count stays, the skin stays unowned and the
        // crystal popup opens instead.
        Assert.Equal(10, Game.Crystal);
        Assert.Equal(1f, Game.Alpha("PayYourMoneyView"));
        Assert.Equal(LanguageManager.HasNotOwn, Game.Text(SkyCards + "sky_2/GoldBG/ownCount"));
    }

    [Fact]
    public void OwnedTunnelSkinIsUsedFree_AndRetexturesTheBlocks()
    {
        Game.Start("{\"crystal\": 10, \"tunnel_1\": 1}");
        MeshRenderer block = Game.Get<MeshRenderer>("LevelManager/LevelBlock0");
        // Before any tunnel skin is used, the blocks carry this plain tint.
        Assert.Equal(new Color(0, 1, 244 / 255f, 1), block.material.color);
        Game.Type("tap Canvas/ShopMenu/SkinPanel ChangeToTunnelSkin\nclick " + TunnelCards + "tunnel_1\ntap ShopMenu boughtCurrentChoosenItem");
        // tunnel_1 is marked owned in the save, so using it costs nothing.
        Assert.Equal(10, Game.Crystal);
        Assert.Equal("tunnel_1", block.material.mainTexture.name);
        // Using the skin sets its texture on the block and resets the tint to white.
        Assert.Equal(Color.white, block.material.color);
        Assert.True(Game.Get<Image>(TunnelCards + "tunnel_1/GoldBG/currentUsed").enabled);
    }
}
