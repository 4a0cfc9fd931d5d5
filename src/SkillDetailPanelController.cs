using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Overlay listing the alchemy skills of some of the player's maids: a UISkillDescription for each
/// maid's own skill, a UIComboDescription for each combo skill (once, however many of the maids
/// share it). The close button hides it through MetallurgePanelManager.
/// </summary>
public class SkillDetailPanelController : BasePanelController
{
    private static SkillDetailPanelController mInstance = null;

    public UISkillDescription mSkillTemplate;
    public UIComboDescription mComboTemplate;
    public UIGrid mSkillGrid;
    public GameObject mButtonCloseSkill;

    private long[] mMaidsId;
    private List<GameObject> mItems;

    public static SkillDetailPanelController Instance()
    {
        return mInstance;
    }

    void Awake()
    {
        mInstance = this;
        mCachedTrans = gameObject.transform;
        mItems = new List<GameObject>();
        mSkillTemplate.Hide();
        mComboTemplate.Hide();
    }

    void Start()
    {
        UIEventListener.Get(mButtonCloseSkill).onClick += OnButtonCloseClick;
    }

    public void Initiate(long[] maidsId)
    {
        mMaidsId = maidsId;
    }

    /// <summary>
    /// Ids of maids the player has not got (0 for an empty slot) are skipped.
    /// </summary>
    public void ExpressData()
    {
        foreach (GameObject item in mItems)
        {
            item.SetActive(false);
            Destroy(item);
        }
        mItems.Clear();

        PlayerInfo player = SingletonProvider<DataCenter>.Instance.PlayerInfo;
        List<int> combos = new List<int>();
        foreach (long maidId in mMaidsId)
        {
            MaidInfo maid = player.maids.Find(x => x.id == maidId);
            if (maid == null)
            {
                continue;
            }
            foreach (AlchemySkillConfigure conf in maid.CachedConf.AlchemySkillConfs)
            {
                AddItem(mSkillTemplate.gameObject, "Skill" + conf.id).GetComponent<UISkillDescription>().SetSkill(conf);
            }
            foreach (AlchemySkillConfigure conf in maid.CachedConf.AlchemyComboConfs)
            {
                if (!combos.Contains(conf.id))
                {
                    combos.Add(conf.id);
                    AddItem(mComboTemplate.gameObject, "Combo" + conf.id).GetComponent<UIComboDescription>().SetSkill(conf);
                }
            }
        }
        mSkillGrid.Reposition();
    }

    private GameObject AddItem(GameObject template, string name)
    {
        GameObject item = MonoUtil.CreatePrefab(template, name, mSkillGrid.transform).gameObject;
        mItems.Add(item);
        return item;
    }

    //++++++++++++++++++++++++++    事件    +++++++++++++++++++++++++++++
    private void OnButtonCloseClick(GameObject go)
    {
        MetallurgePanelManager.Instance().HideSkillDetailPanel();
    }
}
