using ProtoBuf;
using CodeTitans.JSon;

/// <summary>
/// The gains of a player change as the player sees them: items and maids by config id and count.
/// Read from the same change message as RespPlayerChange; a missing view stays null.
/// </summary>
[JSonSerializable, ProtoContract]
public class RespPlayerViewChange
{
	[ProtoMember(1),JSonMember(SuppressThrowWhenMissing = true)]		public RespMaidIDCountPairs[]	itemView;
	[ProtoMember(2),JSonMember(SuppressThrowWhenMissing = true)]		public RespMaidIDCountPairs[]	maidView;
}
