/*
 * Builds every server URL from one base address, read from the RANK_SERVER environment variable
 * when the class is first used, and keeps four regional lists of two-digit province-code prefixes.
 * The URL properties concatenate on each read, so they always follow the current base.
 */
using System;

/// <summary>
/// 服务器配置：地址来自环境变量 RANK_SERVER，默认为本机的排行榜服务
/// </summary>
public class NetConfig
{
    /// <summary>
    /// Public and writable, so assigning it later changes every URL below. It needs its trailing
    /// slash, because the paths are appended directly, for example "east/".
    /// </summary>
    public static string server = Environment.GetEnvironmentVariable("RANK_SERVER") ?? "http://127.0.0.1:5080/";

    //省级行政区划代码前两位
    public static string[] east_adcodes = { "31", "32", "33", "34", "35", "36", "37" };
    public static string[] north_adcodes = { "11", "12", "13", "14", "15", "21", "22", "23" };
    public static string[] west_adcodes = { "50", "51", "52", "53", "54", "61", "62", "63", "64", "65" };
    public static string[] south_adcodes = { "41", "42", "43", "44", "45", "46" };

    //东、北、西、南
    public static string[] base_apis { get { return new[] { server + "east/", server + "north/", server + "west/", server + "south/" }; } }
    public static string user_base_apis { get { return server + "user/"; } }
    public static string rank_base_apis { get { return server + "rank/"; } }
    public static string order_base_apis { get { return server + "order/"; } }

    //IP 定位
    public static string GDMAP_BASE_URL { get { return server + "ip?"; } }
    public static string GDMAP_IP_KEY = "key=";
    public static string GDMAP_IP = string.Empty;
}
