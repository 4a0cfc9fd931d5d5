using ProtoBuf;
using CodeTitans.JSon;

/// <summary>
/// A row of mission.xls. The client reads none of its columns, so it carries none.
/// </summary>
[ProtoContract, JSonSerializable]
public class MissionConfigure
{
}
