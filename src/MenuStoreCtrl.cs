/*
 * Opens the store menu and keeps the player's purchase history. Each Show overload first sends a
 * buy-history request, shows the menu, then sets the panel and item to display before calling
 * Initialize. The reply replaces m_reqBuyHistoryList. RefreshBuyGold updates the store's gold view
 * and, under MOBAGE, has the balance view fetch the balance again.
 */
using System;

using CodeTitans.JSon;
using SimpleJson;


using ProtoBuf;
using ProtoBuf.Meta;

using UnityEngine;
public class MenuStore : MenuBase<MenuStore>
{
    public UIMenuStore m_menuCtrl;
    /// <summary>
    /// Replaced only when a history reply passes the error check; until then it keeps its previous
    /// value or null.
    /// </summary>
    public ReqBuyHistoryList m_reqBuyHistoryList;

    public void Show(Action onClose)
    {

        RequestBuyHistory();

        base.Show(true);

        m_menuCtrl = Controller as UIMenuStore;
        m_menuCtrl.SelectedPanel = 0;
        // -1 is used whenever no item id is given, and panel 0 is the default.
        m_menuCtrl.ShowItemId = -1;
        m_menuCtrl.Initialize(onClose);
    }

    public void Show(Action onClose, int panelIndex)
    {

        RequestBuyHistory();

        base.Show(true);

        m_menuCtrl = Controller as UIMenuStore;
        m_menuCtrl.SelectedPanel = panelIndex;
        m_menuCtrl.ShowItemId = -1;
        m_menuCtrl.Initialize(onClose);
    }

    public void Show(Action onClose, int panelIndex, int itemId)
    {

        RequestBuyHistory();


        base.Show(true);

        m_menuCtrl = Controller as UIMenuStore;
        m_menuCtrl.SelectedPanel = panelIndex;
        m_menuCtrl.ShowItemId = itemId;
        m_menuCtrl.Initialize(onClose);
    }

    public void RefreshBuyGold()
    {
        m_menuCtrl.RefreshBuyGold();
        //更新BalanceView
        if (Singleton<GameDefine>.ins.MOBAGE)
        {
            BalanceViewController.Instance.getBalance();
        }
    }

    private void RequestBuyHistory()
    {
        JsonObject jsonRequest = new JsonObject();

        // Sends type 0 to the getBuyHistory route; the reply arrives through
        // RequestBuyHistoryResult.
        jsonRequest.Add("type", 0);

        MonoSingleton<WWWConnect>.ins.Request("area.playerHandler.getBuyHistory", jsonRequest, E_SignalType.OnPlayerChange, RequestBuyHistoryResult);

    }
    private void RequestBuyHistoryResult(JsonObject data)
    {
        // When the error handler reports an error, the earlier history is kept.
        if (data.StandardErrorHandler(null))
        {
            return;
        }

        m_reqBuyHistoryList = data.ToString().FromJSonString<ReqBuyHistoryList>();

    }
}

[JSonSerializable]
[ProtoContract]
public class ReqBuyHistory
{
    /// <summary>
    /// Members missing from the JSON are left at 0 instead of failing the parse.
    /// </summary>
    [ProtoMember(1), JSonMember(SuppressThrowWhenMissing = true)]
    public int id;

    [ProtoMember(2), JSonMember(SuppressThrowWhenMissing = true)]
    public int lastPurchaseTime;

    [ProtoMember(3), JSonMember(SuppressThrowWhenMissing = true)]
    public int dailyPurchaseAmount;
}

[ProtoContract]
[JSonSerializable]
public class ReqBuyHistoryList
{
    /// <summary>
    /// uid and id are required in the JSON, while purchaseHistory may be absent and then stays
    /// null.
    /// </summary>
    [ProtoMember(1), JSonMember]
    public long uid;

    [ProtoMember(2), JSonMember]
    public long id;

    [ProtoMember(3), JSonMember(SuppressThrowWhenMissing = true)]
    public ReqBuyHistory[] purchaseHistory;
}
