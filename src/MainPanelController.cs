using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// First panel of the alchemy menu: the player's alchemy level and experience and one row per
/// pot (idle, or its formula and the time left). A pot row's click opens the skill detail of the
/// pot's maids; the formula button goes to the formula list, the exit button leaves alchemy.
/// </summary>
public class MainPanelController : BasePanelController
{
    /// <summary>
    /// profile.alchemyformation holds this many maids a pot, pot by pot.
    /// </summary>
    public const int POT_MAID_COUNT = 4;

    private static MainPanelController mInstance = null;

    public UILabel mAlchemyLevel;
    public UILabel mAlchemyExp;
    public UILabel mPotTemplate;
    public UIGrid mPotGrid;
    public GameObject mButtonFormula;
    public GameObject mButtonExit;
    public UIAnimController mAnimIn;

    private PlayerInfo mPlayerInfo;
    private List<UILabel> mPotRows;

    public static MainPanelController Instance()
    {
        return mInstance;
    }

    void Awake()
    {
        mInstance = this;
        mCachedTrans = gameObject.transform;
        mPotRows = new List<UILabel>();
        mPotTemplate.gameObject.SetActive(false);
    }

    void Start()
    {
        UIEventListener.Get(mButtonFormula).onClick += OnButtonFormulaClick;
        UIEventListener.Get(mButtonExit).onClick += OnButtonExitClick;
    }

    /// <summary>
    /// Adds a row for each pot the player has got since the last call.
    /// </summary>
    public void Initiate()
    {
        mPlayerInfo = SingletonProvider<DataCenter>.Instance.PlayerInfo;

        for (int i = mPotRows.Count; i < mPlayerInfo.pots.Length; i++)
        {
            GameObject row = MonoUtil.CreatePrefab(mPotTemplate.gameObject, "Pot" + mPlayerInfo.pots[i].id, mPotGrid.transform).gameObject;
            row.SetActive(true);

            int index = i;
            UIEventListener.Get(row).onClick += delegate(GameObject go) {
                OnPotClick(index);
            };
            mPotRows.Add(row.GetComponent<UILabel>());
        }
        mPotGrid.Reposition();
    }

    public void ExpressData()
    {
        ProfileInfo profile = mPlayerInfo.profile;
        mAlchemyLevel.text = Localization.instance.Get("pam_alchemy_level") + " : " + profile.AlchemyLevel();
        mAlchemyExp.text = Localization.instance.Get("pam_alchemy_exp") + " : " + profile.GetAexp() + " / " + profile.NextAlchemyLevelExp();

        for (int i = 0; i < mPotRows.Count; i++)
        {
            mPotRows[i].text = GetPotText(mPlayerInfo.pots[i]);
        }
    }

    public void PlayAnim()
    {
        mAnimIn.Play(null);
    }

    private string GetPotText(AlchemyPotInfo pot)
    {
        if (pot.PotState != AlchemyPotState.Metallurge)
        {
            return Localization.instance.Get("pam_pot_idle");
        }

        FormulaConfigure formula = SingletonProvider<DataCenter>.Instance.GetFormulaFromId(pot.currentFormulation);
        string name = Localization.instance.Get(formula.FormulaName);
        if (pot.Complete)
        {
            return name + " " + Localization.instance.Get("pam_pot_complete");
        }
        return name + " " + string.Format(Localization.instance.Get("pam_pot_left"), TimeSpan.FromSeconds(pot.GetLeftTime()));
    }

    //++++++++++++++++++++++++++    事件    +++++++++++++++++++++++++++++
    /// <summary>
    /// The pot's maids are its four slots of the alchemy formation; slots the formation lacks are
    /// left out.
    /// </summary>
    private void OnPotClick(int index)
    {
        long[] formation = mPlayerInfo.profile.alchemyformation ?? new long[0];
        List<long> maids = new List<long>();
        for (int i = index * POT_MAID_COUNT; i < (index + 1) * POT_MAID_COUNT && i < formation.Length; i++)
        {
            maids.Add(formation[i]);
        }
        MetallurgePanelManager.Instance().ShowSkillDetailPanel(maids.ToArray());
    }

    private void OnButtonFormulaClick(GameObject go)
    {
        MetallurgePanelManager.Instance().ShowPanel((int)PanelIndex.Formula);
    }

    private void OnButtonExitClick(GameObject go)
    {
        Singleton<MenuMetallurge>.ins.Unload();
    }
}
