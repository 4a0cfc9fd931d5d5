/*
 * Fills a grid with 60 copies of a template item at startup. Each copy is labelled with its index
 * and shows the matching sprite from its icon atlas. The template is then hidden and the grid is
 * asked to lay out again.
 */
using UnityEngine;
using System.Collections;

public class ItemPanelUI : MonoBehaviour
{
    public GameObject ItemBase;
    public GameObject PanelGrid;
    private ArrayList ItemList;

    void Awake()
    {
        this.ItemList = new ArrayList();
        // The template needs NameLabel, CountLabel and Icon children, and its atlas needs at least
        // 60 sprites.
        if (this.ItemBase)
        {
            int maxCnt = 60;
            for (int i = 0; i < maxCnt; i++)
            {
                GameObject item = (GameObject)GameObject.Instantiate(this.ItemBase);
                item.name = "Item" + string.Format("Item:{0:000}", i);
                item.layer = this.ItemBase.layer;
                item.transform.parent = this.PanelGrid.transform;
                item.transform.localPosition = new Vector3(0, 0, -10);
                item.transform.localScale = new Vector3(1, 1, 1);
                item.transform.FindChild("NameLabel").GetComponent<UILabel>().text = "Item";
                // Index 7 shows "007/060"; the last copy shows "059/060".
                item.transform.FindChild("CountLabel").GetComponent<UILabel>().text = string.Format("{0:000}", i) + "/" + string.Format("{0:000}", maxCnt);
                UISprite sprite = item.transform.FindChild("Icon").GetComponent<UISprite>();
                UIAtlas atlas = sprite.atlas;
                sprite.spriteName = atlas.spriteList[i].name;
                this.ItemList.Add(item);
            }
            // Hidden only after all copies are made, since clones of an inactive template would
            // also start inactive.
            this.ItemBase.SetActive(false);
            this.PanelGrid.GetComponent<UIGrid>().repositionNow = true;
        }
    }
}
