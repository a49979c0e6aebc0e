/*
 * Applies the saved sky and tunnel skins to the scene. Awake first marks the first id of each skin
 * list as owned, loads the selected ids (falling back to those first ids) and copies every unlock
 * flag into the Constants arrays, then applies the skins. The Skyboxs and TunnelTextures lists are
 * matched by index to Constants.sky_skin_ids and tunnel_skin_ids, so their order must line up.
 */
using System.Collections.Generic;
using AssemblyCSharp.ToTheFuture.Scripts;
using UnityEngine;

/// <summary>
/// 皮肤管理器
/// </summary>
public class SkinManager : MonoBehaviour
{
    public static SkinManager instance;

    public List<Material>    Skyboxs;       //天空盒
    public List<Texture2D>    TunnelTextures; 

    string sky_skin_0 = string.Empty;
    string tunnel_skin_0 = string.Empty;

    void Awake()
    {
        instance = this;
        
        
        //更新皮肤数据
        oriSkinData();
        refreshCurrentSkin();
        
    }




    //更新皮肤数据
    void oriSkinData()
    {
        // 设置表面皮肤
        sky_skin_0 = Constants.sky_skin_ids[0];
        tunnel_skin_0 = Constants.tunnel_skin_ids[0];
        // Writing 1 on every launch keeps the default skins unlocked, even on a fresh save.
        PlayerPrefs.SetInt(sky_skin_0, 1);
        PlayerPrefs.SetInt(tunnel_skin_0, 1);
        Constants.current_using_skyskin = PlayerPrefs.GetString(Constants.SKY_SKIN, sky_skin_0);
        Constants.current_using_tunnelskin = PlayerPrefs.GetString(Constants.TUNNEL_SKIN, tunnel_skin_0);
        for (int j = 0; j < Constants.sky_skin_unlocked.Length; j++)
        {
            Constants.sky_skin_unlocked[j] = PlayerPrefs.GetInt(Constants.sky_skin_ids[j], 0);
        }
        for (int j = 0; j < Constants.tunnel_skin_unlocked.Length; j++)
        {
            Constants.tunnel_skin_unlocked[j] = PlayerPrefs.GetInt(Constants.tunnel_skin_ids[j], 0);
        }
    }



    //重置当前皮肤(天空盒皮肤，隧道皮肤)
    public void refreshCurrentSkin()
    {
        Constants.current_using_skyskin = PlayerPrefs.GetString(Constants.SKY_SKIN, sky_skin_0);
        Constants.current_using_tunnelskin = PlayerPrefs.GetString(Constants.TUNNEL_SKIN, tunnel_skin_0);
        // sky
        RenderSettings.skybox = GetMaterial(Constants.current_using_skyskin);
        //tunnel texture
        var levelBlocks = GameObject.Find("LevelManager").GetComponentsInChildren<VelnoLia.TunnelRush.LevelBlock>();
        for (int i = 0; i < levelBlocks.Length; i++)
        {
            levelBlocks[i].gameObject.GetComponent<MeshRenderer>().material.mainTexture = GetTexture2D(Constants.current_using_tunnelskin);
            // The default tunnel skin is tinted cyan; any other skin gets white, so its texture
            // shows in its own colours.
            if(PlayerPrefs.GetString(Constants.TUNNEL_SKIN, tunnel_skin_0) == tunnel_skin_0) {
                levelBlocks[i].gameObject.GetComponent<MeshRenderer>().material.color = new Color32(0, 255, 244, 255);
            } else {
                levelBlocks[i].gameObject.GetComponent<MeshRenderer>().material.color = new Color32(255, 255, 255, 255);
            }
        }
    }

    
    public Material GetMaterial(string name)
    {
        for (int i = 0; i < Constants.sky_skin_ids.Length; i++)
        {
            // The result comes from the selection saved in PlayerPrefs, with the first id as
            // default; null comes back when no id matches, which leaves the skybox empty.
            if (Constants.sky_skin_ids[i] == PlayerPrefs.GetString(Constants.SKY_SKIN, sky_skin_0))
                return Skyboxs[i];
        }
        return null;
    }
    
    public Texture2D GetTexture2D(string name)
    {
        for (int i = 0; i < Constants.tunnel_skin_ids.Length; i++)
        {
            if (Constants.tunnel_skin_ids[i] == PlayerPrefs.GetString(Constants.TUNNEL_SKIN,tunnel_skin_0))
                return TunnelTextures[i];
        }
        return null;
    }
}
