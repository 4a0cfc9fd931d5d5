/*
 * Shows a broadcast ticker that does not cover the full screen. Show, or Refresh while the menu is
 * shown, sends an acknowledged getBroadcast request unless the connection is Offline. The reply
 * handler decodes the content array, raises the menu to the top modal layer, shows it and hands
 * the entries to the UIMenuBusyText controller, which scrolls them.
 */
using UnityEngine;

public class MenuBusyText : MenuBase<MenuBusyText>
{
    public UIMenuBusyText m_menuCtrl;

    public override bool IsFullScreen
    {
        get { return false; }
    }

    public void Show()
    {
        RequestGetBroadcast();
    }

    public void Refresh()
    {
        if (IsShown)
        {
            RequestGetBroadcast();
        }
    }

    private void RequestGetBroadcast()
    {
        if (MonoSingleton<WWWConnect>.ins.State == E_ConnectionState.Offline)
            return;

        SimpleJson.JsonObject json = new SimpleJson.JsonObject();
        json.Add("uid", 123);

        Debug.Log("request get broadcast");

        MonoSingleton<WWWConnect>.ins.RequestAck("connector.entryHandler.getBroadcast",
                                                    json,
                                                    OnRequestGetBroadcastComp);

    }

    private void OnRequestGetBroadcastComp(SimpleJson.JsonObject response)
    {
        Debug.Log("request get broadcast response is " + response);

        if (ErrorCodeExtension.StandardErrorHandler(response))
        {
            return;
        }

        RespGetBroadcast broadcast = SerializerExtension.FromJSonString<RespGetBroadcast>(response.ToString());
        RequestGetBroadcastResp[] contents = broadcast.content;

        // With a missing or empty content list the menu stays hidden, so no ticker appears and no
        // controller is initialized.
        if (contents == null || contents.Length == 0)
            return;

        SetLayer(E_ModalLayer.Top);

        base.Show(false);

        m_menuCtrl = Controller as UIMenuBusyText;
        m_menuCtrl.Initialize(contents);
    }
}
