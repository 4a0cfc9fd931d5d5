using UnityEngine;

/// <summary>
/// Overlay telling how an alchemy ended (perfect, success or fail) and the item it gave with its
/// count; the close button hides it. Initiate must run before ExpressData.
/// </summary>
public class AlchemyResultPanelController : BasePanelController
{
    private static AlchemyResultPanelController mInstance = null;

    public UILabel mResultTitle;
    public UILabel mResultItem;
    public GameObject mButtonCloseResult;

    private AlchemyResult mResult;
    private int mItemId;
    private int mCount;

    public static AlchemyResultPanelController Instance()
    {
        return mInstance;
    }

    void Awake()
    {
        mInstance = this;
        mCachedTrans = gameObject.transform;
    }

    void Start()
    {
        UIEventListener.Get(mButtonCloseResult).onClick += OnButtonCloseClick;
    }

    public void Initiate(AlchemyResult result, int itemId, int count)
    {
        mResult = result;
        mItemId = itemId;
        mCount = count;
    }

    /// <summary>
    /// The title key is "pam_result_" + the result in lower case; no item (id 0) leaves the item
    /// line empty.
    /// </summary>
    public void ExpressData()
    {
        mResultTitle.text = Localization.instance.Get("pam_result_" + mResult.ToString().ToLower());
        ItemConfigure conf = StaticConfigure.ins.items.Find(x => x.ItemId == mItemId);
        mResultItem.text = conf == null ? string.Empty : Localization.instance.Get(conf.ItemName) + " x " + mCount;
    }

    //++++++++++++++++++++++++++    事件    +++++++++++++++++++++++++++++
    private void OnButtonCloseClick(GameObject go)
    {
        Hide();
    }
}
