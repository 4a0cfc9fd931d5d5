/*
 * Runs the metallurgy screen's panels from four prefabs that Awake loads from Resources, reporting
 * each failed load in a message box and the log. Start plays the alchemy music, keeps the handle
 * it returns, and shows the main panel. ShowPanel hides every panel in mPanels, creates the main
 * or formula panel on first use through CreatePanel, then calls Initiate, ExpressData, Show and
 * PlayAnim on it. The result and skill detail panels are created lazily in the same way, but they
 * are not added to mPanels, so ShowPanel does not hide them.
 */
using UnityEngine;
using System.Collections.Generic;

public class MetallurgePanelManager : MonoBehaviour
{
    private GameObject mMainPanelPrefab;
    private GameObject mFormulaPanelPrefab;
    private GameObject mAlchemyResultPanelPrefab;
    private GameObject mSkillDetailPanelPrefab;
    private Transform mPanelRootTrans;

    /// <summary>
    /// Holds only the panels that CreatePanel makes; it stays null until the first one is created,
    /// which ShowPanel checks for.
    /// </summary>
    private List<BasePanelController> mPanels;
    private string mLastAudio;
    private static MetallurgePanelManager mInstance = null;

    public static MetallurgePanelManager Instance()
    {
        return mInstance;
    }

    public string LastAudio
    {
        get { return mLastAudio; }
    }

    void Awake()
    {
        mInstance = this;

        mMainPanelPrefab = Resources.Load("Prefabs/Metallurge/MainPanel") as GameObject;
        // Awake goes on after a failed load and leaves the field null for the later Instantiate.
        if (mMainPanelPrefab == null)
        {
            string error_info = "load main panel prefab error";
            Singleton<MenuMessageBox>.ins.Show(error_info, string.Empty);
            Debug.LogError(error_info);
        }

        mFormulaPanelPrefab = Resources.Load("Prefabs/Metallurge/FormulaPanel") as GameObject;
        if (mFormulaPanelPrefab == null)
        {
            string error_info = "load formula panel prefab error";
            Singleton<MenuMessageBox>.ins.Show(error_info, string.Empty);
            Debug.LogError(error_info);
        }

        mAlchemyResultPanelPrefab = Resources.Load("Prefabs/Metallurge/AlchemyResultPanel") as GameObject;
        if (mAlchemyResultPanelPrefab == null)
        {
            string error_info = "load alchemy result panel prefab error";
            Singleton<MenuMessageBox>.ins.Show(error_info, string.Empty);
            Debug.LogError(error_info);
        }

        mSkillDetailPanelPrefab = Resources.Load("Prefabs/Metallurge/SkillDetailPanel") as GameObject;
        if (mSkillDetailPanelPrefab == null)
        {
            string error_info = "load skill detail panel prefab error";
            Singleton<MenuMessageBox>.ins.Show(error_info, string.Empty);
            Debug.LogError(error_info);
        }

        mPanelRootTrans = gameObject.transform;
    }

	void Start () 
    {
        // 播放嵌金背景音乐
        mLastAudio=MonoSingleton<AudioManager>.ins.PlayBGM("BGM_Alchemy");

        ShowPanel((int)PanelIndex.Main);
	}

    public void ShowPanel(int index)
    {
        // Hides every created panel before the requested one is shown, including the panel that is
        // about to be shown again.
        if (mPanels != null)
        {
            for (int i = 0; i < mPanels.Count; i++)
            {
                BasePanelController ctrl = mPanels[i];
                ctrl.Hide();
            }
        }

        switch(index)
        {
            case (int)PanelIndex.Main:
                // When Instance() returns null the panel is created here, and the next lines rely
                // on Instance() then returning the new controller.
                if (MainPanelController.Instance() == null)
                {
                    CreatePanel((int)PanelIndex.Main);
                }

                // These four calls run in this order each time the panel is shown, not only when
                // it is created.
                MainPanelController.Instance().Initiate();
                MainPanelController.Instance().ExpressData();
                MainPanelController.Instance().Show();
                MainPanelController.Instance().PlayAnim();
            break;

            case (int)PanelIndex.Formula:
                if (FormulaController.Instance() == null)
                {
                    CreatePanel((int)PanelIndex.Formula);
                }

                FormulaController.Instance().Initiate();
                FormulaController.Instance().ExpressData();
                FormulaController.Instance().Show();
                FormulaController.Instance().PlayAnim();
            break;

            // Any other index leaves every panel hidden.
            default:
                break;
        }
    }

    public void ShowAlchemyResultPanel(AlchemyResult result, int item_id, int count)
    {
		AlchemyResultPanelController ctrl = AlchemyResultPanelController.Instance();
		// Created on first use at local z = -20, unlike the z = 0 given to panels made by
		// CreatePanel.
		if (ctrl == null)
		{
			GameObject obj = Instantiate(mAlchemyResultPanelPrefab) as GameObject;
			Transform tran = obj.transform;
			ctrl = tran.GetComponent<AlchemyResultPanelController>();
			
			tran.parent = mPanelRootTrans;
			tran.localPosition = new Vector3(0, 0, -20);
			tran.localRotation = Quaternion.identity;
			tran.localScale = Vector3.one;
		}
		
		// Initiated again on each call with the new result, item id and count, whether or not the
		// panel was just created.
		ctrl.Initiate(result, item_id, count);
		ctrl.ExpressData();
		ctrl.Show();
    }

    public void ShowSkillDetailPanel(long[] maids_id)
    {
		// Same lazy creation and placement as the result panel, based on
		// SkillDetailPanelController.Instance().
		SkillDetailPanelController ctrl = SkillDetailPanelController.Instance();
		if (ctrl == null)
		{
			GameObject obj = Instantiate(mSkillDetailPanelPrefab) as GameObject;
			Transform tran = obj.transform;
            ctrl = tran.GetComponent<SkillDetailPanelController>();
			
			tran.parent = mPanelRootTrans;
			tran.localPosition = new Vector3(0, 0, -20);
			tran.localRotation = Quaternion.identity;
			tran.localScale = Vector3.one;
		}
		
		ctrl.Initiate(maids_id);
		ctrl.ExpressData();
		ctrl.Show();
    }

    public void HideSkillDetailPanel()
    {
        // Precondition: ShowSkillDetailPanel must already have created the panel, because ctrl is
        // used without a null check.
        SkillDetailPanelController ctrl = SkillDetailPanelController.Instance();
        ctrl.Hide();
    }

    private void CreatePanel(int index)
    {
        GameObject obj = null;
        Transform tran = null;

        BasePanelController ctrl = null;

        switch (index)
        {
            case (int)PanelIndex.Main:
                obj = Instantiate(mMainPanelPrefab) as GameObject;
                ctrl = obj.GetComponent<MainPanelController>();
            break;

            case (int)PanelIndex.Formula:
                obj = Instantiate(mFormulaPanelPrefab) as GameObject;
                ctrl = obj.GetComponent<FormulaController>();
                break;

            default:
                break;
        }

        // Both checks only report the problem; the method does not return, and ctrl is added to
        // mPanels either way.
        if (obj == null)
        {
            string error_info = "create panel error";
            Singleton<MenuMessageBox>.ins.Show(error_info, string.Empty);
            Debug.LogError(error_info);
        }
        
        if(ctrl == null)
        {
            string error_info = "basePanelController null";
            Singleton<MenuMessageBox>.ins.Show(error_info, string.Empty);
            Debug.LogError(error_info);
        }

        if (mPanels == null)
        {
            mPanels = new List<BasePanelController>();
        }
        // Each controller is added once, because ShowPanel calls CreatePanel only when the panel's
        // Instance() is null.
        mPanels.Add(ctrl);
        
        tran = obj.transform;
        // Parented under this manager with local position, rotation and scale reset, so the prefab
        // sits at the root's origin.
        tran.parent = mPanelRootTrans;
        tran.localPosition = Vector3.zero;
        tran.localRotation = Quaternion.identity;
        tran.localScale = Vector3.one;

    }

    void OnEnable()
    {
        Debug.Log("MetallurgePanelManager.OnEnable");
    }

}
