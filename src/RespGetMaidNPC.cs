using CodeTitans.JSon;

/// <summary>
/// The login info's PVP guard report: the guarding maid and the defences it won and lost.
/// </summary>
[JSonSerializable]
public class RespGetMaidNPC
{
    [JSonMember]
    public int nMaidID;
    [JSonMember]
    public int nSucceed;
    [JSonMember]
    public int nFailed;
}
