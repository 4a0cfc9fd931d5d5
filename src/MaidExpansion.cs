using ProtoBuf;
using CodeTitans.JSon;

/// <summary>
/// A maid slot expansion item (maidExpension.xls): id is the item id, itemSum the slots it adds.
/// </summary>
[ProtoContract, JSonSerializable]
public class MaidExpansion
{
    [ProtoMember(1), JSonMember]
    public int id;
    [ProtoMember(2), JSonMember]
    public int itemSum;
}
