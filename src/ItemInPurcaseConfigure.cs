using ProtoBuf;
using CodeTitans.JSon;

/// <summary>
/// A gold pack sold through billing (billing.xls). name and description are localization keys;
/// mCost is the price the billing service charges.
/// </summary>
[ProtoContract, JSonSerializable]
public class ItemInPurcaseConfigure
{
    [ProtoMember(1), JSonMember]
    public int id;
    [ProtoMember(2), JSonMember]
    public string name;
    [ProtoMember(3), JSonMember]
    public string description;
    [ProtoMember(4), JSonMember]
    public int mCost;
    [ProtoMember(5), JSonMember]
    public string goldIcon;
    [ProtoMember(6), JSonMember]
    public string iconUrl;
}
