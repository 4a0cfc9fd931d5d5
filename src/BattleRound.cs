using ProtoBuf;
using CodeTitans.JSon;

/// <summary>
/// One round of a played battle: the unit on seat m_actor acts on the unit on seat m_target
/// (E_BattleAction in m_action) and takes m_value off its health; a Pause round stops the view.
/// </summary>
[ProtoContract]
[JSonSerializable]
public class BattleRound
{
    [ProtoMember(1), JSonMember(SuppressThrowWhenMissing = true)]
    public int m_action;

    [ProtoMember(2), JSonMember(SuppressThrowWhenMissing = true)]
    public int m_actor;

    [ProtoMember(3), JSonMember(SuppressThrowWhenMissing = true)]
    public int m_target;

    [ProtoMember(4), JSonMember(SuppressThrowWhenMissing = true)]
    public int m_value;
}
