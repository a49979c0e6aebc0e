/*
 * Holds the game's fixed tables and saved-value keys as static fields, so any script can read them
 * without an instance. Arrays in one group are parallel and read by the same index: a level
 * section's id, record, finished and locked names; the three achievement arrays; product ids,
 * prices and crystal counts; and the two rank lists. A few fields are mutable statics, namely the
 * open level panel, the unlocked skins, the skins in use and the open skin panel, and they hold
 * state that any script can change.
 */
namespace AssemblyCSharp.ToTheFuture.Scripts
{
    /// <summary>
    /// 游戏常量：存档键、关卡、成就、商品、排行榜、皮肤与登录
    /// Each level section's id, record, finished and locked arrays have one entry per level item.
    /// </summary>
    public class Constants
    {
        //关卡列表物体名：经典、创意、奖励
        public static string[] level_panels = { "OriLevelList", "CreateList", "BonusList" };
        /// <summary>
        /// Starts as the classic panel, level_panels[0].
        /// </summary>
        public static string CurrentOpenLevelPanel = "OriLevelList";

        public static string[] classic_level_ids = { "c1", "c2", "c3" };
        public static string[] classic_level_record_names = { "c1_record", "c2_record", "c3_record" };
        public static string[] classic_level_finished_names = { "c1_finished", "c2_finished", "c3_finished" };
        public static string[] classic_level_locked = { "c1_locked", "c2_locked", "c3_locked" };

        public static string[] creative_level_ids = { "k1", "k2", "k3" };
        public static string[] creative_level_record_names = { "k1_record", "k2_record", "k3_record" };
        public static string[] creative_level_finished_names = { "k1_finished", "k2_finished", "k3_finished" };
        public static string[] creative_level_locked = { "k1_locked", "k2_locked", "k3_locked" };

        /// <summary>
        /// Bonus levels have ids only, with no record, finished or locked names.
        /// </summary>
        public static string[] bonus_level_ids = { "b1", "b2" };

        //玩家等级与经验
        public const string player_level = "level";
        public const string player_exp = "exp";

        //宝箱与视频倒计时（秒）
        public const string timer_box_get = "timer_box_get";
        public const string timer_watch_get = "timer_watch_get";
        /// <summary>
        /// Countdowns in seconds: 300 is five minutes for the box and 600 is ten minutes for the
        /// video.
        /// </summary>
        public const float timer_for_box = 300f;
        public const float timer_for_watch = 600f;
        public const int box_bonus = 20;
        public const int watch_movie_bonus = 30;
        public const string desc_once_played = "desc_once_played";

        //成就：顺序即成就格子的顺序，目标 -1 表示由脚本自行判断
        public static string[] achievement_tasks_scripts_names = { "CrystalKing", "Unbeated", "RageGuy" };
        public static string[] achievement_task_store_data = { "ach_crystal_king", "ach_unbeated", "ach_rage_guy" };
        /// <summary>
        /// Read by the same index as the names above: CrystalKing has target 999, Unbeated 50 and
        /// RageGuy -1.
        /// </summary>
        public static int[] achievement_task_targets = { 999, 50, -1 };
        public static string[] achievement_finished = { "ach_crystal_king_finished", "ach_unbeated_finished", "ach_rage_guy_finished" };
        public const int achievement_bonus = 50;
        /// <summary>
        /// Two everyday tasks with one finished key each; Scene builds one task cell per entry.
        /// </summary>
        public static string[] everyday_task_finished = { "everyday_task_0_finished", "everyday_task_1_finished" };

        //商品：0-8 水晶包，9-13 道具球
        public static string[] product_ids = {
            "crystal_pack_0", "crystal_pack_1", "crystal_pack_2", "crystal_pack_3", "crystal_pack_4",
            "crystal_pack_5", "crystal_pack_6", "crystal_pack_7", "crystal_pack_8",
            "ball_0", "ball_1", "ball_2", "ball_3", "ball_4" };
        /// <summary>
        /// Prices are strings, one per product id, fourteen in all. The crystal counts cover only
        /// the first nine ids, so product_crystals[i] belongs to crystal_pack_i.
        /// </summary>
        public static string[] product_android_prices = { "1", "3", "6", "12", "18", "30", "45", "68", "98", "2", "2", "2", "2", "2" };
        public static int[] product_crystals = { 60, 200, 420, 900, 1400, 2400, 3700, 5800, 8800 };
        public const string discount_count = "discount_count";

        //排行榜：下标 3 为无尽模式
        public const string current_refresh_rank = "current_refresh_rank";
        /// <summary>
        /// Nine entries in each list, matched index for index; online_rank_model[3] is the endless
        /// mode.
        /// </summary>
        public static string[] refresh_rank_list = { "rank_0", "rank_1", "rank_2", "rank_3", "rank_4", "rank_5", "rank_6", "rank_7", "rank_8" };
        public static string[] online_rank_model = { "mode_0", "mode_1", "mode_2", "endless", "mode_4", "mode_5", "mode_6", "mode_7", "mode_8" };
        public const string last_endless_bonus = "last_endless_bonus";
        public const int rank_bonus = 100;

        //皮肤：id 即存档键（1 为已解锁），也是皮肤卡片的物体名
        public const string SKY_SKIN = "sky_skin";
        public const string TUNNEL_SKIN = "tunnel_skin";
        public static string[] sky_skin_ids = { "sky_0", "sky_1", "sky_2" };
        public static string[] tunnel_skin_ids = { "tunnel_0", "tunnel_1", "tunnel_2" };
        /// <summary>
        /// One slot per skin id, and all of them are 0 until set.
        /// </summary>
        public static int[] sky_skin_unlocked = new int[3];
        public static int[] tunnel_skin_unlocked = new int[3];
        /// <summary>
        /// Index 0 costs 0, so the first skin of each kind is free; the others cost 300 and 600.
        /// </summary>
        public static int[] sky_skin_prices = { 0, 300, 600 };
        public static int[] tunnel_skin_prices = { 0, 300, 600 };
        public static string current_using_skyskin = string.Empty;
        public static string current_using_tunnelskin = string.Empty;
        public const string sky_skin_panel = "SkySkin";
        public const string tunnel_skin_panel = "TunnelSkin";
        /// <summary>
        /// Starts on the sky panel.
        /// </summary>
        public static string current_open_skin_panel = sky_skin_panel;

        //登录
        public const int login_type_qq = 1;
        public const int login_type_weixin = 2;
        /// <summary>
        /// login_callback_obj matches the name of a view object that Scene creates under Canvas,
        /// and login_callback_fun names the method called on it.
        /// </summary>
        public const string login_callback_obj = "TecentAwakeLoadView";
        public const string login_callback_fun = "LoginCallback";
    }
}
