// The host's part: the one scene of the game, built as the scripts find it (names, paths, tags,
// the Interactable layer) with their inspector fields set. Art and sound are blank placeholders.
using AssemblyCSharp.ToTheFuture.Scripts;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VelnoLia;
using VelnoLia.TunnelRush;

/// <summary>
/// Every builder below creates objects under the names and paths the scripts look up, and in each
/// case a view's children are made before the view's own script is added, so those children are
/// already there when it is added.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Managers are separate root objects made first, then the camera, the tunnel and the UI, which
    /// all goes under one Canvas root.
    /// </summary>
    public static void Build()
    {
        Add<GameData>(null, "GameData");
        Add<LevelMessage>(null, "LevelMessage");
        SoundManager sound = Add<SoundManager>(null, "SoundManager");
        sound.gameObject.AddComponent<AudioSource>();
        // Four blank clips, one per name; each name is a sound key, such as the "Crystal" that
        // CrystalObj plays.
        sound.clips = System.Array.ConvertAll(new[] { "ButtonPress", "Explosion", "Crystal", "Pickup" }, n => new AudioClip { name = n });
        Add<TaskManager>(null, "TaskManager");
        Add<NetManager>(null, "NetManager");
        Add<BillingAndroid>(null, "BillingAndroid");
        Add<MarketManager>(null, "MarketManager");
        Add<GameManager>(null, "GameManager");
        BuildCamera();
        BuildTunnel();
        // The Canvas is made once and passed to every UI builder, so At reuses children under it
        // instead of making a second root.
        Transform canvas = new GameObject("Canvas").transform;
        BuildLevelMenu(canvas);
        BuildRankView(canvas);
        BuildShop(canvas);
        // Each of these views gets a Text child and a CanvasGroup on its root. For
        // "InfoPopup/Text", Split('/')[0] gives "InfoPopup", so At reuses the object that was just
        // made as the text's parent.
        foreach (string view in new[] { "DetailView/Name", "OnGameBoughtView/des", "InfoPopup/Text", "DescOnceView/Text", "TodayLoginBonusView/Text" })
        {
            Add<Text>(canvas, view);
            Add<CanvasGroup>(canvas, view.Split('/')[0]);
        }
        // Added after the loop, so DetailView's Name child and its CanvasGroup already exist.
        Add<DetailView>(canvas, "DetailView");
        Add<OnGameBoughtView>(canvas, "OnGameBoughtView");
        Add<InfoPopup>(canvas, "InfoPopup");
        Add<DescOnceView>(canvas, "DescOnceView");
        Add<TodayLoginBonusView>(canvas, "TodayLoginBonusView");
        // The full-screen overlays start invisible, each an Image plus a CanvasGroup at alpha 0.
        foreach (string overlay in new[] { "SkillView", "LineColorView", "FlashScreen" })
        {
            Add<Image>(canvas, overlay);
            Add<CanvasGroup>(canvas, overlay).alpha = 0;
        }
        // Five colours, kept in the order given here.
        Add<SkillView>(canvas, "SkillView").ActiveColors = new[] { new Color32(255, 215, 0, 255), new Color32(255, 80, 80, 255),
            new Color32(80, 255, 160, 255), new Color32(170, 110, 255, 255), new Color32(255, 150, 40, 255) };
        Add<LineColorView>(canvas, "LineColorView");
        Add<BagView>(canvas, "BagView");
        Add<TecentAwakeLoadView>(canvas, "TecentAwakeLoadView");
        // AboutView is an empty object; only its name and its place under Canvas are set.
        At(canvas, "AboutView");
    }

    static void BuildCamera()
    {
        // Tagged MainCamera, the tag Unity uses for Camera.main.
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<RadialBlurEffect>();
        camera.AddComponent<BrightnessSaturationAndContrast>();
        GameObject star = SceneManager.MakePrefab(new GameObject("Star"));
        star.AddComponent<Star>();
        // StarMaker sits on a child of the camera and gets this one Star object as its whole Stars
        // array.
        Add<StarMaker>(camera.transform, "StarMaker").Stars = new[] { star };
    }

    /// <summary>
    /// Tunnel blocks, and the craft 8 below the tunnel axis on a root that turns around it. Just
    /// ahead lie a crystal (30° right), a ball (60° right), an obstacle (90° right) and an
    /// Interactable pickup (30° left).
    /// </summary>
    static void BuildTunnel()
    {
        Transform manager = new GameObject("LevelManager").transform;
        // Three blocks 40 apart along z: LevelBlock0 at 0, LevelBlock1 at 40 and LevelBlock2 at
        // 80, each with a renderer and its own material named Tunnel.
        for (int i = 0; i < 3; i++)
        {
            Add<LevelBlock>(manager, "LevelBlock" + i).gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = "Tunnel" };
            // At finds the block that Add just made, because it is the same path under the same
            // parent.
            At(manager, "LevelBlock" + i).localPosition = new Vector3(0, 0, 40 * i);
        }
        // PlayerControl sits 8 below PlayerRoot, and PlayerRoot stays at the manager's origin, so
        // turning the root swings the craft round the tunnel axis.
        Add<PlayerControl>(manager, "PlayerRoot/PlayerControl").transform.localPosition = new Vector3(0, -8, 0);
        Pickup(manager, "Crystal", 30, "crystal").AddComponent<CrystalObj>();
        Pickup(manager, "Ball", 60, "ball").AddComponent<BallObject>();
        Pickup(manager, "Obstacle", 90, "obstacle");
        // This pickup keeps the Untagged tag and is told apart by its layer and its Interactable
        // component instead.
        GameObject pickup = Pickup(manager, "Pickup", -30, "Untagged");
        pickup.layer = LayerMask.NameToLayer("Interactable");
        pickup.AddComponent<Interactable>();
    }

    /// <summary>
    /// Puts a sphere collider on the ring of radius 8 just ahead at z 1, by turning the point (0,
    /// -8) about the z axis by angle. For 30° this gives about (4, -6.93, 1), for 90° it gives (8,
    /// 0, 1) and for -30° about (-4, -6.93, 1).
    /// </summary>
    static GameObject Pickup(Transform parent, string name, float angle, string tag)
    {
        SphereCollider collider = Add<SphereCollider>(parent, name);
        collider.gameObject.tag = tag;
        collider.transform.localPosition = Quaternion.AngleAxis(angle, Vector3.forward) * new Vector3(0, -8, 1);
        return collider.gameObject;
    }

    static void BuildLevelMenu(Transform canvas)
    {
        // The menu root gets its CanvasGroup here; LevelChooseMenu itself is added last, after
        // every child it uses.
        Transform menu = At(canvas, "LevelChooseMenu");
        menu.gameObject.AddComponent<CanvasGroup>();
        Add<Text>(menu, "Panel/GoldBG/Text");
        // Section s pairs level_panels[s] with ids[s]: classic levels go under OriLevelList,
        // creative under CreateList and bonus under BonusList, which makes 3 + 3 + 2 = 8 level
        // items.
        string[][] ids = { Constants.classic_level_ids, Constants.creative_level_ids, Constants.bonus_level_ids };
        for (int s = 0; s < 3; s++)
        {
            Add<CanvasGroup>(menu, "Panel/" + Constants.level_panels[s]);
            foreach (string id in ids[s])
            {
                // For example, section 0 and id c1 give Panel/OriLevelList/c1_Level, with a Lock
                // CanvasGroup and a GoldBG price text below it.
                string item = "Panel/" + Constants.level_panels[s] + "/" + id + "_Level";
                Add<CanvasGroup>(menu, item + "/Lock");
                Add<Text>(menu, item + "/GoldBG/Text (1)");
                Add<shopItemView>(menu, item);
            }
        }
        // Each mode tab gets a Button and a CanvasGroup on the same object.
        foreach (string tab in new[] { "NormalMode", "CreateMode", "BonusMode" })
        {
            Add<Button>(menu, "Panel/" + tab);
            Add<CanvasGroup>(menu, "Panel/" + tab);
        }
        Add<Text>(menu, "Panel/LevelBG/Level");
        // Every progress bar is a Slider with a Text label and a Fill Area/Fill image under it;
        // the last three sit inside the sub-views built below.
        foreach (string slider in new[] { "Panel/LevelBG/Slider", "Panel/TaskBG/Slider", "Panel/EverydayTaskBG/Slider", "Panel/BonusBG/Slider", "Panel/WatchBG/Slider",
            "LevelSkillView/LevelSkillPanel/CurrentLevel/Slider", "AchievementView/AchievementPanel/TaskBG/Slider", "EveryDayTaskView/EveryDayTaskPanel/EverydayTaskBG/Slider" })
        {
            Add<Slider>(menu, slider);
            Add<Text>(menu, slider + "/Text");
            Add<Image>(menu, slider + "/Fill Area/Fill");
        }
        Add<Image>(menu, "Panel/BonusBG/Bonus");
        Add<CanvasGroup>(menu, "Panel/WatchBG");
        foreach (string button in new[] { "Panel/ShareButton/TBonusTip", "Panel/MoreGame", "Panel/About" }) At(menu, button);
        Add<Text>(menu, "LevelSkillView/LevelSkillPanel/CurrentLevel/Level");
        Add<Text>(menu, "LevelSkillView/LevelSkillPanel/ExpTip");
        // For each sub-view, both the outer view and its panel get a CanvasGroup; Split('/')[0]
        // picks the outer name, for example LevelSkillView.
        foreach (string view in new[] { "LevelSkillView/LevelSkillPanel", "AchievementView/AchievementPanel", "EveryDayTaskView/EveryDayTaskPanel" })
        {
            Add<CanvasGroup>(menu, view.Split('/')[0]);
            Add<CanvasGroup>(menu, view);
        }
        // One cell per achievement (Achievement0 to Achievement2) and one per everyday task (Task0
        // and Task1), so both lists follow the lengths of the Constants arrays.
        for (int i = 0; i < Constants.achievement_tasks_scripts_names.Length; i++)
            Cell<Achievement>(menu, "AchievementView/AchievementPanel/List/Achievement" + i);
        for (int i = 0; i < Constants.everyday_task_finished.Length; i++)
            Cell<TaskCell>(menu, "EveryDayTaskView/EveryDayTaskPanel/List/Task" + i);
        menu.gameObject.AddComponent<LevelChooseMenu>();
    }

    /// <summary>
    /// Makes the Name, Desc and State texts first, then the cell script; the constraint means T is
    /// TaskCell or a type derived from it, such as Achievement.
    /// </summary>
    static void Cell<T>(Transform menu, string path) where T : TaskCell, new()
    {
        foreach (string text in new[] { "/Name", "/Desc", "/State" }) Add<Text>(menu, path + text);
        Add<T>(menu, path);
    }

    static void BuildRankView(Transform canvas)
    {
        Transform view = At(canvas, "OutlineRankView");
        view.gameObject.AddComponent<Image>();
        view.gameObject.AddComponent<CanvasGroup>();
        Add<CanvasGroup>(view, "OnlineRankPanel");
        // One Mode entry per online_rank_model entry, Mode0 to Mode8, each with an Image and a
        // CanvasGroup.
        for (int i = 0; i < Constants.online_rank_model.Length; i++)
        {
            Add<Image>(view, "OnlineRankPanel/ModeList/Mode" + i);
            Add<CanvasGroup>(view, "OnlineRankPanel/ModeList/Mode" + i);
        }
        // The Content object starts with no rows.
        At(view, "OnlineRankPanel/Scroll View/Viewport/Content");
        Add<Text>(view, "OnlineRankPanel/YourRank");
        // Template for the rank rows: a RankItem object with one Text child, given to
        // OutlineRankView as RankItemPrefab.
        GameObject item = SceneManager.MakePrefab(new GameObject("RankItem"));
        Add<Text>(item.transform, "Text");
        view.gameObject.AddComponent<OutlineRankView>().RankItemPrefab = item;
    }

    static void BuildShop(Transform canvas)
    {
        Transform shop = At(canvas, "ShopMenu");
        Transform panel = At(shop, "SkinPanel");
        // SkinManager is its own root object, not under Canvas. Its two lists start empty and get
        // one entry per skin card below.
        SkinManager skins = Add<SkinManager>(null, "SkinManager");
        skins.Skyboxs = new System.Collections.Generic.List<Material>();
        skins.TunnelTextures = new System.Collections.Generic.List<Texture2D>();
        foreach (string page in new[] { "SkySkin", "TunnelSkin" })
        {
            Add<Button>(panel, page + "Button");
            Add<CanvasGroup>(panel, page + "Button");
            Add<CanvasGroup>(panel, page + "/" + page + "View");
            Add<Image>(panel, page + "/" + page + "OutLine");
            // Sky cards use sky_skin_ids and tunnel cards use tunnel_skin_ids. Each card object is
            // named after its id, for example SkySkin/SkySkinView/Viewport/Content/sky_0.
            foreach (string id in page == "SkySkin" ? Constants.sky_skin_ids : Constants.tunnel_skin_ids)
            {
                string card = page + "/" + page + "View/Viewport/Content/" + id;
                Add<Image>(panel, card + "/GoldBG/CostTip/SHUIJI");
                Add<Text>(panel, card + "/GoldBG/CostTip/Text");
                Add<Text>(panel, card + "/GoldBG/ownCount");
                Add<Image>(panel, card + "/GoldBG/currentUsed");
                Add<Skin>(panel, card);
                Add<shopItemView>(panel, card);
                // Entries are added in id order, so Skyboxs[i] and TunnelTextures[i] carry the
                // name of the i-th id.
                if (page == "SkySkin") skins.Skyboxs.Add(new Material { name = id });
                else skins.TunnelTextures.Add(new Texture2D(4, 4) { name = id });
            }
        }
        panel.gameObject.AddComponent<SkinPanel>();
        // The skin panel is the shop's open sub-menu from the start.
        shop.gameObject.AddComponent<ShopMenu>().currentOpenShopMenu = panel.gameObject;

        // Both purchase views get a gold text and a CanvasGroup on their root.
        foreach (string view in new[] { "PayYourMoneyView", "SimpleBuyBallView" })
        {
            Add<Text>(canvas, view + "/Panel/GoldBG/Text");
            Add<CanvasGroup>(canvas, view);
        }
        Add<Text>(canvas, "PayYourMoneyView/Panel/DiscountIMG/Text");
        // One Buy entry for each crystal pack: sj0 to sj8, matching the nine product_crystals
        // values.
        for (int i = 0; i < Constants.product_crystals.Length; i++) Add<shopItemView>(canvas, "PayYourMoneyView/Panel/Packs/sj" + i + "/Buy");
        Add<PayYourMoneyView>(canvas, "PayYourMoneyView");
        Add<SimpleBuyBallView>(canvas, "SimpleBuyBallView");
    }

    /// <summary>The object at path under parent (a new root when parent is null), made as needed.</summary>
    static Transform At(Transform parent, string path)
    {
        Transform t = parent;
        // Walks the path one name at a time, reusing a child with that name or making it if there
        // is none. With a null parent the first name always makes a new root, so At(null, "X")
        // called twice gives two roots named X. Under a parent, At(canvas, "InfoPopup/Text") and
        // then At(canvas, "InfoPopup") reach the same InfoPopup.
        foreach (string part in path.Split('/'))
        {
            Transform next = t == null ? null : t.Find(part);
            if (next == null)
            {
                next = new GameObject(part).transform;
                // A new object is parented only when there is a parent, so the first part of a
                // path with a null parent stays a root.
                if (t != null) next.SetParent(t);
            }
            t = next;
        }
        return t;
    }

    /// <summary>
    /// Returns the added component so callers can set its fields right away.
    /// </summary>
    static T Add<T>(Transform parent, string path) where T : Component, new()
    {
        return At(parent, path).gameObject.AddComponent<T>();
    }
}
