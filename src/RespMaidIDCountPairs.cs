using ProtoBuf;
using CodeTitans.JSon;

/// <summary>
/// One entry of a change view: a config id and how many of it were gained.
/// </summary>
[JSonSerializable, ProtoContract]
public class RespMaidIDCountPairs
{
	[ProtoMember(1),JSonMember(SuppressThrowWhenMissing = true)]		public int		id;
	[ProtoMember(2),JSonMember(SuppressThrowWhenMissing = true)]		public int		amount;
}
