/*
 * Shop item button that routes clicks by its own name and its parents' names and, for level items,
 * writes pass state and best distance into a label. Clicks are ignored while DetailView reports
 * itself open. Otherwise the item pulses, plays a sound, and either opens DetailView with a
 * category code and panel index, or, under a parent whose name starts with "sj", sets DetailView's
 * purchase fields and asks ShopMenu to buy directly. refreshUI relies on the label found in Awake,
 * which exists only for names whose second underscore-separated part is "Level".
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using VelnoLia;
using VelnoLia.TunnelRush;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using AssemblyCSharp.ToTheFuture.Scripts;
public class shopItemView : MonoBehaviour,IPointerClickHandler
{
    Vector3 oriScale;

    Text recordState;

    public int cost=-1;
    void Awake()
    {
        oriScale = transform.localScale;

        // For "noEnd_Level", Split gives "noEnd" and "Level", so the item counts as a level and
        // its label is looked up.
        if (name.Split('_').Length >= 2 && name.Split('_')[1] == "Level")
        {
            recordState = transform.Find("GoldBG/Text (1)").GetComponent<Text>();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (DetailView.instance.openFlag)
        {
            return;
        }

        // Shrinks to 90% and back over 0.2 s in unscaled time, so the pulse also plays while the
        // game is paused.
        transform.DOScale(0.9f * oriScale, 0.1f).SetUpdate(true).OnComplete(() =>
        {
            transform.DOScale(oriScale, 0.1f).SetUpdate(true);
        });
        SoundManager.PlaySfx("ButtonPress");
        //处理点击事件

        if (name.Split('_').Length >= 2 && name.Split('_')[1] == "Level")
        {
            ShopMenu.instance.currentOpenBallMenu = gameObject;
            // The second argument 2 marks a level, and the third is the position of the parent's
            // name in Constants.level_panels. A parent that matches none of the three opens
            // nothing.
            if (transform.parent.name == Constants.level_panels[0])
                DetailView.instance.Show(transform.GetSiblingIndex(), 2, 0);
            else if (transform.parent.name == Constants.level_panels[1])
                DetailView.instance.Show(transform.GetSiblingIndex(), 2, 1);
            else if (transform.parent.name == Constants.level_panels[2])
                DetailView.instance.Show(transform.GetSiblingIndex(), 2, 2);
        }
        else if (transform.parent.name[0] + "" + transform.parent.name[1] + "" == "sj")
        {
            //if it's shuiji
            DetailView.instance.switchBoughtIndex = 1;

            // Parents are matched on their first two characters, so "sj3" counts. The crystal pack
            // chosen is the parent's sibling index, and the purchase goes straight to ShopMenu
            // without opening DetailView.
            DetailView.instance.switchSJ = transform.parent.GetSiblingIndex();

            ShopMenu.instance.boughtCurrentChoosenItem();
        }
        else
        {
            //if it's skin
            if (ShopMenu.instance.currentOpenShopMenu.name == "SkinPanel")
            {
                // Skin cards under a "SkySkin" fourth ancestor open with code 3 and all others
                // with code 4, matching the category test in Skin.refreshUI.
                ShopMenu.instance.currentOpenBallMenu = gameObject;

                //physic and endless model have different title
                if (transform.parent.parent.parent.parent.name == "SkySkin")
                    DetailView.instance.Show(transform.GetSiblingIndex(), 3, 0);
                else
                    DetailView.instance.Show(transform.GetSiblingIndex(), 4, 0);
            }
            else
            {
                // Any other item opens with code 0.
                ShopMenu.instance.currentOpenBallMenu = gameObject;
                DetailView.instance.Show(transform.GetSiblingIndex(), 0, 0);
            }
        }
    }

    /// <summary>
    /// locked item: transform.Find("Lock"), set CG.alpha==1
    /// unlocked item: transform.Find("Lock"), set CG.alpha==0 
    /// </summary>
    /// <param name="locked"></param>
    public void ControlLock(bool locked)
    {
        if(locked)
            transform.Find("Lock").GetComponent<CanvasGroup>().alpha = 1f;
        else
            transform.Find("Lock").GetComponent<CanvasGroup>().alpha = 0f;
    }

    public void refreshUI()
    {
        // Stays -1 if the parent name matches no level panel. The third panel, index 2, gets no
        // text.
        int index = -1;

        for (int i = 0; i < Constants.level_panels.Length; i++)
        {
            if (transform.parent.name == Constants.level_panels[i])
            {
                index = i;
                break;
            }
        }

        if (index == 2)
        {
            //Do Nothing
        }
        else
        {
            Level level = LevelMessage.getLevelData(name.Split('_')[0], index);

            // Rebuilt from empty each time: a pass line first, then the record text.
            recordState.text = String.Empty;

            if (level.finish)
                recordState.text += LanguageManager.have_passing + "\n";
            else
            {
                recordState.text += LanguageManager.no_passing + "\n";

                // Items whose name starts with "noEnd" drop the not-passed line.
                if (name.Split('_')[0] == "noEnd") recordState.text = String.Empty;
            }


            // A record of 0 shows the no-record text. A nonzero record is shown only while the
            // level is unfinished, rounded to one decimal (12.34 shows as 12.3) and followed by
            // the meter unit, so a finished level with a record shows only its pass line.
            if (level.record == 0)
                recordState.text += LanguageManager.no_record;
            else
            {
                if (!level.finish)
                    recordState.text += LanguageManager.best_record + ":" + Math.Round(level.record, 1) + LanguageManager.Meter;
            }
        }
    }
}
