/*
 * Serializable records for an order event: OrderEventInfo holds OrderList entries, and each entry
 * carries OrderSourceInfo and OrderTargetInfo arrays. The ProtoMember numbers are the protobuf
 * field tags, so changing one breaks reading data written with the old number.
 */
using UnityEngine;

using ProtoBuf;
using CodeTitans.JSon;

[ProtoContract]
[JSonSerializable]
public class OrderSourceInfo
{
    [ProtoMember(1)]
    [JSonMember]
    public int sType;
    [JSonMember]
    [ProtoMember(2)]
    public int sID;
    [ProtoMember(3)]
    [JSonMember]
    public int sNum;
}

[JSonSerializable]
[ProtoContract]
public class OrderTargetInfo
{
    [ProtoMember(1)]
    [JSonMember]
    public int tType;
    [JSonMember]
    [ProtoMember(2)]
    public int tID;
    [ProtoMember(3)]
    [JSonMember]
    public int tNum;
}

[JSonSerializable]
[ProtoContract]
public class OrderList
{
    [ProtoMember(1)]
    [JSonMember]
    public int id;
    [JSonMember]
    [ProtoMember(2)]
    public int eventId;
    [ProtoMember(3)]
    [JSonMember]
    public int lastCount;
    [JSonMember]
    [ProtoMember(4)]
    public int convertLimit;
    [JSonMember]
    [ProtoMember(5)]
    public int lastCD;
    [ProtoMember(6)]
    [JSonMember]
    public int CDTime;
    /// <summary>
    /// These arrays, like orderlist in OrderEventInfo, are marked SuppressThrowWhenMissing, unlike
    /// the scalar fields beside them.
    /// </summary>
    [JSonMember(SuppressThrowWhenMissing=true)]
    [ProtoMember(7)]
    public OrderSourceInfo[] orderSource;
    [ProtoMember(8)]
    [JSonMember(SuppressThrowWhenMissing=true)]
    public OrderTargetInfo[] orderTarget;
}

[JSonSerializable]
[ProtoContract]
public class OrderEventInfo
{
    [JSonMember]
    [ProtoMember(1)]
    public long uid;
    [JSonMember]
    [ProtoMember(2)]
    public long id;
    [JSonMember(SuppressThrowWhenMissing=true)]
    [ProtoMember(3)]
    public OrderList[] orderlist;
}
