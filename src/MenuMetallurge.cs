/// <summary>
/// Opens the metallurge menu. In Local connection state, or during the tutorial, it shows at once.
/// When Online or Offline it first sends getAlchemyInfo with potId 0 and shows only if the reply
/// passes the standard error handler. Any other connection state opens nothing.
/// </summary>
public class MenuMetallurge : MenuBase<MenuMetallurge>
{
    public void Show()
    {
        E_ConnectionState con_state = MonoSingleton<WWWConnect>.ins.State;

        if (con_state == E_ConnectionState.Local || Singleton<TutorialManager>.ins.IsInTutorial)
        {
            base.Show(true);
        }
        else if (con_state == E_ConnectionState.Online || con_state == E_ConnectionState.Offline)
        {
            RequestGetAlchemyInfo();
        }
    }

    #region request

    private void RequestGetAlchemyInfo()
    {
        // Re-checks for Local so no request is sent in that state.
        if (MonoSingleton<WWWConnect>.ins.State != E_ConnectionState.Local)
        {
            SimpleJson.JsonObject json = new SimpleJson.JsonObject();
            json.Add("potId", 0);

            MonoSingleton<WWWConnect>.ins.Request("area.alchemyHandler.getAlchemyInfo",
                                                    json,
                                                    E_SignalType.OnPlayerChange,
                                                    OnGetAlchemyInfoComp);
        }
    }

    private void OnGetAlchemyInfoComp(SimpleJson.JsonObject response)
    {
        if (response.StandardErrorHandler())
        {
            return;
        }

        base.Show(true);
    }

    #endregion
}
