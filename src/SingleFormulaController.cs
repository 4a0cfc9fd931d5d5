/*
 * One entry in a recipe list. Initiate loads the recipe and player data from DataCenter along with
 * the recipe's atlas. ExpressData fills the name and proficiency labels. A click highlights the
 * pad and loads the recipe into FormulaDetailController. Initiate must run before ExpressData,
 * which reads mFormulaInfo and mPlayerInfo.
 */
using UnityEngine;

public class SingleFormulaController : BasePanelController
{
    private long mId;
    private FormulaConfigure mFormulaInfo;
    private UIAtlas mAtlas;
    private ItemConfigure[] mItemsInfo;
    private PlayerInfo mPlayerInfo;
    
    public UILabel mName;
    public UILabel mProficiency;
    public UISprite mLock;

    /// <summary>
    /// Guards PlayHighlight so that a click during the 0.3 s tween does not start another tween;
    /// the tween's onFinished resets it.
    /// </summary>
    private bool m_playingHighlight = false;
    public UISprite m_spPad;

    public void Initiate(long formulaId)
    {
        mId = formulaId;
        DataCenter dataCenter = SingletonProvider<DataCenter>.Instance;

        mFormulaInfo = dataCenter.GetFormulaFromId(mId);
        mPlayerInfo = dataCenter.PlayerInfo;

        string atlasName = mFormulaInfo.AtlasName;

        // The atlas prefab is looked up by the recipe's AtlasName under Resources/Atlases; if it
        // is missing, mAtlas stays null and the error is logged.
        GameObject goAtlas = Resources.Load("Atlases/" + atlasName, typeof(GameObject)) as GameObject;
        mAtlas = goAtlas != null ? goAtlas.GetComponent<UIAtlas>() : null;
        if(mAtlas == null)
        {
            Debug.LogError("load atlas error");
        }
    }

	void Awake()
    {
        mCachedTrans = gameObject.transform;
	}
	
	void Start () 
    {
	    UIEventListener.Get(gameObject).onClick += OnButtonSelectClick;
	}

    public void ExpressData()
    {
        mProficiency.text = Localization.instance.Get("pam_proficiency") + " : " + mFormulaInfo.RequireAlchemyLevel.ToString();

        // 配方名
        if (mFormulaInfo.RequireAlchemyLevel > mPlayerInfo.profile.AlchemyLevel())
        {
            mName.text = Localization.instance.Get(mFormulaInfo.FormulaName);
            mProficiency.color = Color.red;
            mLock.enabled = true;
        }
        else
        {
            // Unlocked recipes add the DataCenter product maximum in brackets, for example
            // Name(4).
            mName.text = Localization.instance.Get(mFormulaInfo.FormulaName) + "(" + SingletonProvider<DataCenter>.Instance.GetFormulaProductMax(mId) + ")";
            mProficiency.color = new Color32(190, 190, 190, 255);
            mLock.enabled = false;
        }
    }

    //++++++++++++++++++++++++++    事件    +++++++++++++++++++++++++++++
    public void OnButtonSelectClick(GameObject go)
    {
        Debug.Log("OnButtonSelectClick");

        PlayHighlight();

        FormulaDetailController ctrl = FormulaDetailController.Instance();
        ctrl.Initiate(mId);
        ctrl.ExpressData();
    }

    public void PlayHighlight()
    {
        if(m_playingHighlight)
            return;
        m_playingHighlight = true;

        // The current pad colour is captured first, so the tween fades from white back to that
        // colour.
        Color oldColor = m_spPad.color;
        m_spPad.color = Color.white;
        TweenColor.Begin(m_spPad.cachedGameObject, 0.3f, oldColor).onFinished = delegate(UITweener x) {
            m_playingHighlight = false;
        };
    }
}
