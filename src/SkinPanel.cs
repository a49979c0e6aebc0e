/*
 * Switches the skin screen between a sky tab and a tunnel tab, keeping the choice in
 * Constants.current_open_skin_panel. Awake looks up the tab buttons, views and outlines by child
 * path and always starts on the sky tab. Each tab handler changes that value, swaps which view
 * takes input and which outline shows, then calls refreshPage to restyle both tabs from the stored
 * value.
 */
using VelnoLia;
using VelnoLia.TunnelRush;
using DG.Tweening;
using AssemblyCSharp.ToTheFuture.Scripts;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 皮肤选择
/// </summary>
public class SkinPanel : MonoBehaviour
{
    public static SkinPanel instance;

    Button SkySkin, TunnelSkin;// 星球按钮//隧道按钮
    CanvasGroup SkySkinView, TunnelSkinView;//选择星球界面//选择隧道界面
    Image  SkySkinOutLine, TunnelSkinOutLine;//选择星球外框//选择隧道外框

    void Awake()
	{
        instance = this;
        Constants.current_open_skin_panel = Constants.sky_skin_panel;
       
        // These child paths must exist under this object; otherwise Find returns null,
        // GetComponent throws and Awake stops here.
        SkySkin = this.transform.Find("SkySkinButton").GetComponent<Button>();
        TunnelSkin = this.transform.Find("TunnelSkinButton").GetComponent<Button>();
        SkySkinView = this.transform.Find("SkySkin/SkySkinView").GetComponent<CanvasGroup>();
        TunnelSkinView = this.transform.Find("TunnelSkin/TunnelSkinView").GetComponent<CanvasGroup>();
        SkySkinOutLine = this.transform.Find("SkySkin/SkySkinOutLine").GetComponent<Image>();
        TunnelSkinOutLine = this.transform.Find("TunnelSkin/TunnelSkinOutLine").GetComponent<Image>();
        SkySkinView.GetComponent<CanvasGroup>().blocksRaycasts = true;
        SkySkinOutLine.GetComponent<Image>().enabled = true;
        // Only the visible view blocks raycasts, so the hidden one, which stays in place at alpha
        // 0, can't take clicks meant for the other.
        TunnelSkinView.GetComponent<CanvasGroup>().blocksRaycasts = false;
        TunnelSkinOutLine.GetComponent<Image>().enabled = false;

        refreshPage();
        
    }

    //页面验证
    public void refreshPage()
    {
        // Any value other than the two panel ids leaves the styling unchanged.
        if(Constants.current_open_skin_panel == Constants.sky_skin_panel)
    {
            SkySkin.transform.localScale = Vector3.one;
            // The inactive tab shrinks to 90% and fades to half alpha, while its view goes fully
            // transparent and its outline's alpha drops to 0.
            TunnelSkin.transform.localScale = 0.9f * Vector3.one;
            SkySkin.GetComponent<CanvasGroup>().alpha = 1;
            TunnelSkin.GetComponent<CanvasGroup>().alpha = 0.5f;
            SkySkinView.GetComponent<CanvasGroup>().alpha = 1f;
            TunnelSkinView.GetComponent<CanvasGroup>().alpha = 0f;
            SkySkinOutLine.color = new Color32(255, 255, 255, 255);
            TunnelSkinOutLine.color = new Color32(255, 255, 255, 0);
    }
        else if(Constants.current_open_skin_panel == Constants.tunnel_skin_panel)
    {
            TunnelSkin.transform.localScale = Vector3.one;
            SkySkin.transform.localScale = 0.9f * Vector3.one;
            TunnelSkin.GetComponent<CanvasGroup>().alpha = 1;
            SkySkin.GetComponent<CanvasGroup>().alpha = 0.5f;
            TunnelSkinView.GetComponent<CanvasGroup>().alpha = 1f;
            SkySkinView.GetComponent<CanvasGroup>().alpha = 0f;
            TunnelSkinOutLine.color = new Color32(255, 255, 255, 255);
            SkySkinOutLine.color = new Color32(255, 255, 255, 0);
        }
        }

    // 更换表面皮肤
    public void ChangeToSkySkin()
    {
        //音效
        SoundManager.PlaySfx( "ButtonPress" );
        // Pressing the tab that is already open only plays the sound.
        if (Constants.current_open_skin_panel != Constants.sky_skin_panel)
    {
            Constants.current_open_skin_panel = Constants.sky_skin_panel;
            
            SkySkinView.GetComponent<CanvasGroup>().blocksRaycasts = true;
            SkySkinOutLine.GetComponent<Image>().enabled = true;
            TunnelSkinView.GetComponent<CanvasGroup>().blocksRaycasts = false;
            TunnelSkinOutLine.GetComponent<Image>().enabled = false;
            refreshPage();
        }
    }
   
    // 更换隧道皮肤
    public void ChangeToTunnelSkin()
    {
        //音效
        SoundManager.PlaySfx( "ButtonPress" );
        if (Constants.current_open_skin_panel != Constants.tunnel_skin_panel)
        {
            Constants.current_open_skin_panel = Constants.tunnel_skin_panel;
            // Mirrors ChangeToSkySkin with the two sides swapped, so input and the outline follow
            // the tunnel view.
            SkySkinView.GetComponent<CanvasGroup>().blocksRaycasts = false;
            SkySkinOutLine.GetComponent<Image>().enabled = false;
            TunnelSkinView.GetComponent<CanvasGroup>().blocksRaycasts = true;
            TunnelSkinOutLine.GetComponent<Image>().enabled = true;
            refreshPage();
        }
    }

    
    
}
