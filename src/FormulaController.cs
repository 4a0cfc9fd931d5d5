using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The formula list of the alchemy menu: one SingleFormulaController row per formula of the
/// design tables, named "Formula" + its id. A row's click fills the FormulaDetailController on the
/// same panel; the back button returns to the main panel.
/// </summary>
public class FormulaController : BasePanelController
{
    private static FormulaController mInstance = null;

    public SingleFormulaController mFormulaTemplate;
    public UIGrid mFormulaGrid;
    public GameObject mButtonBack;
    public UIAnimController mAnimIn;

    private List<SingleFormulaController> mFormulas;

    public static FormulaController Instance()
    {
        return mInstance;
    }

    void Awake()
    {
        mInstance = this;
        mCachedTrans = gameObject.transform;
        mFormulaTemplate.gameObject.SetActive(false);
    }

    void Start()
    {
        UIEventListener.Get(mButtonBack).onClick += OnButtonBackClick;
    }

    /// <summary>
    /// The rows are made once; ExpressData refreshes them.
    /// </summary>
    public void Initiate()
    {
        if (mFormulas != null)
        {
            return;
        }

        mFormulas = new List<SingleFormulaController>();
        foreach (FormulaConfigure conf in StaticConfigure.ins.formulas)
        {
            GameObject row = MonoUtil.CreatePrefab(mFormulaTemplate.gameObject, "Formula" + conf.FormulaId, mFormulaGrid.transform).gameObject;
            row.SetActive(true);

            SingleFormulaController ctrl = row.GetComponent<SingleFormulaController>();
            ctrl.Initiate(conf.FormulaId);
            mFormulas.Add(ctrl);
        }
        mFormulaGrid.Reposition();
    }

    public void ExpressData()
    {
        foreach (SingleFormulaController ctrl in mFormulas)
        {
            ctrl.ExpressData();
        }
    }

    public void PlayAnim()
    {
        mAnimIn.Play(null);
    }

    //++++++++++++++++++++++++++    事件    +++++++++++++++++++++++++++++
    private void OnButtonBackClick(GameObject go)
    {
        MetallurgePanelManager.Instance().ShowPanel((int)PanelIndex.Main);
    }
}
