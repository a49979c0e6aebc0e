/// <summary>
/// 界面文字
/// </summary>
public class LanguageManager
{
    //关卡菜单
    public static string next_exp_unlock = "距离下一个技能解锁还需 {0} 经验";
    public static string box_bonus = "领取宝箱";
    /// <summary>
    /// {0} marks where the crystal amount goes.
    /// </summary>
    public static string box_bonus_title = "获得宝箱奖励 {0} 水晶";
    public static string rest_timer = "剩余";
    public static string watch_movie_bonus = "看视频领水晶";
    public static string watch_movie_ok_title = "观看完成，获得 {0} 水晶";
    public static string game_desc = "左右倾斜手机在隧道中穿行，收集水晶，避开障碍";
    public static string have_passing = "已通关";
    public static string no_passing = "未通关";
    public static string no_record = "暂无记录";
    public static string best_record = "最佳纪录";
    public static string Meter = "米";
    /// <summary>
    /// One row per level section, in the order classic, creative, bonus, with 3, 3 and 2 names,
    /// matching the Constants id arrays; DetailView picks the row by section and the name by index.
    /// </summary>
    public static string[][] level_names = {
        new[] { "经典 1", "经典 2", "经典 3" },
        new[] { "创意 1", "创意 2", "创意 3" },
        new[] { "奖励 1", "奖励 2" } };

    //成就与任务
    public static string CongratulateFinishAchievement = "恭喜完成成就【{0}】，奖励 {1} 水晶";
    /// <summary>
    /// Three entries in the same order as Constants.achievement_tasks_scripts_names; the 999 and 50
    /// in the descriptions match achievement_task_targets.
    /// </summary>
    public static string[] achievement_names = { "水晶大王", "未败挑战", "愤怒者" };
    public static string[] achievement_desc = { "拥有超过 999 个水晶", "累计承受超过 50 次撞击", "解锁全部经典与创意关卡并留下纪录" };
    /// <summary>
    /// Index 0 is for a task still in progress and 1 for a finished one.
    /// </summary>
    public static string[] task_states = { "进行中", "已完成" };

    //商店
    public static string HasOwn = "已拥有";
    public static string HasNotOwn = "未拥有";
    public static string discount_show_title = "折扣剩余 {0} 次";
    /// <summary>
    /// Three names each, in the order of sky_skin_ids and tunnel_skin_ids.
    /// </summary>
    public static string[] sky_skin_names = { "蔚蓝星空", "赤红星云", "幽紫深空" };
    public static string[] tunnel_skin_names = { "青色隧道", "熔岩隧道", "冰晶隧道" };
    public static string pay_success = "支付成功";
    public static string pay_failed = "支付未完成";
    /// <summary>
    /// BillingAndroid appends this word to a pack's crystal count to build the product name.
    /// </summary>
    public static string crystal_name = "水晶";

    //道具球与技能
    public static string[] ball_names = { "魔术球", "爆破球", "速力球", "无敌球", "移动球" };
    /// <summary>
    /// Parallel to ball_names: ball i has the name ball_names[i] and the role ball_roles[i].
    /// </summary>
    public static string[] ball_roles = { "加速", "清除障碍", "减速", "无敌", "上下移动" };
    public static string Launch = "发动";
    public static string Trigger = "触发";
    public static string[] skill_names = { "护盾", "磁铁", "灵巧", "双倍", "冲刺" };
    public static string ongame_bought_tip = "花费 {0} 元继续游戏并获得";

    //排行榜
    public static string your_rank = "我的排名";
    public static string being_getting = "获取中...";
    public static string no_rank = "我的排名 暂无";
    public static string giving_bonus = "月度排行奖励";
    /// <summary>
    /// Three placeholders for the parts of one rank row.
    /// </summary>
    public static string rank_item_text = "{0}  {1}  {2}";

    //登录
    public static string login_success = "登录成功";
    public static string login_failed = "登录失败";
}
