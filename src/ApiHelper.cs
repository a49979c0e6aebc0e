/*
 * Maps saved region codes to one of five zones and builds service URLs from NetConfig bases. The
 * constructor fills both lookup tables once. SetAdcode persists a code, and GetZone and GetBaseUrl
 * read it back when building the validate-code URL. User, rank and order URLs ignore the zone and
 * use their own fixed bases.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ApiHelper
{
    public enum Zone
    {
        EAST,

        NORTH,

        WEST,

        SOUTH,

        OTHER
    }

    /// <summary>
    /// Filled from the four NetConfig code lists; Add throws if one code appears in more than one
    /// list.
    /// </summary>
    private Dictionary<string, Zone> adcodes;

    private Dictionary<Zone, string> baseapis;

    public string adcode = "32";

    public ApiHelper()
    {
        adcodes = new Dictionary<string, Zone>();
        for (int i = 0; i < NetConfig.east_adcodes.Length; i++)
        {
            adcodes.Add(NetConfig.east_adcodes[i], Zone.EAST);
        }
        for (int i = 0; i < NetConfig.north_adcodes.Length; i++)
        {
            adcodes.Add(NetConfig.north_adcodes[i], Zone.NORTH);
        }
        for (int i = 0; i < NetConfig.west_adcodes.Length; i++)
        {
            adcodes.Add(NetConfig.west_adcodes[i], Zone.WEST);
        }
        for (int i = 0; i < NetConfig.south_adcodes.Length; i++)
        {
            adcodes.Add(NetConfig.south_adcodes[i], Zone.SOUTH);
        }
        // base_apis needs at least four entries; OTHER reuses the fourth, the same base as SOUTH.
        baseapis = new Dictionary<Zone, string>();
        baseapis.Add(Zone.EAST, NetConfig.base_apis[0]);
        baseapis.Add(Zone.NORTH, NetConfig.base_apis[1]);
        baseapis.Add(Zone.WEST, NetConfig.base_apis[2]);
        baseapis.Add(Zone.SOUTH, NetConfig.base_apis[3]);
        baseapis.Add(Zone.OTHER, NetConfig.base_apis[3]);
    }

    public void SetAdcode(string _adcode)
    {
        // Keeps only the first two characters, so null or a shorter string throws. The code is
        // saved where GetZone reads it.
        adcode = _adcode.Substring(0, 2);
        PlayerPrefs.SetString("adcode", adcode);
    }

    public Zone GetZone()
    {
        // Any code not in the table, including the empty default when nothing was saved, resolves
        // to SOUTH.
        Zone result = Zone.SOUTH;
        // Reads the persisted value, not the adcode field, so a code saved in an earlier session
        // still applies.
        string savedAdcode = PlayerPrefs.GetString("adcode", string.Empty);
        MyDebug.print("current adcode is " + savedAdcode);
        if (adcodes.ContainsKey(savedAdcode))
        {
            result = adcodes[savedAdcode];
        }
        return result;
    }

    public string GetGDMapUrl()
    {
        string text = NetConfig.GDMAP_BASE_URL + NetConfig.GDMAP_IP_KEY;
        // The IP part is appended only when configured; an empty value leaves just base plus key.
        return text + (NetConfig.GDMAP_IP.Equals(string.Empty) ? string.Empty : NetConfig.GDMAP_IP);
    }

    private string GetBaseUrl()
    {
        Zone zone = GetZone();
        // This is only a fallback: the constructor adds every enum value to baseapis, so the
        // lookup normally succeeds.
        string result = NetConfig.base_apis[3];
        if (baseapis.ContainsKey(zone))
        {
            result = baseapis[zone];
        }
        return result;
    }

    private string GetUserBaseUrl()
    {
        return NetConfig.user_base_apis;
    }

    private string GetRankBaseUrl()
    {
        return NetConfig.rank_base_apis;
    }

    private string GetOrderBaseUrl()
    {
        return NetConfig.order_base_apis;
    }

    public string GetAddOrUpdateUserUrl()
    {
        return GetUserBaseUrl() + "v1/add_or_update_user";
    }

    public string GetUserConfigUrl()
    {
        return GetUserBaseUrl() + "v1/get_user_config";
    }

    public string GetValidateCodeUrl()
    {
        // This is the only URL here whose base depends on the saved zone, so SetAdcode changes its
        // result.
        return GetBaseUrl() + "v1/validatecode/";
    }

    public string GetUpdateRankUrl()
    {
        return GetRankBaseUrl() + "v1/add_or_update_rank_score";
    }

    public string GetRankListUrl()
    {
        return GetRankBaseUrl() + "v1/get_rank_list";
    }

    public string GetYourRankUrl()
    {
        return GetRankBaseUrl() + "v1/get_rank";
    }

    public string GetAddOrderUrl()
    {
        return GetOrderBaseUrl() + "v1/add_order";
    }
}
