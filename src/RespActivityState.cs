/*
 * These are message shapes for protobuf or JSON: an activity's id, state and end time, and a
 * wrapper holding broadcast entries.
 */
using CodeTitans.JSon;
using ProtoBuf;


[ProtoContract, JSonSerializable]
public class RespActivityState
{
    [ProtoMember(1), JSonMember]
    public int nID;

    [ProtoMember(2), JSonMember]
    public int nState;

    [ProtoMember(3), JSonMember]
    public int nEndTime;
}

[ProtoContract, JSonSerializable]
public class RespGetBroadcast
{
	[ProtoMember(1), JSonMember] public RequestGetBroadcastResp[] content;
}
