using ProtoBuf;
using CodeTitans.JSon;

/// <summary>
/// A row of fightRetry.xls. The client reads none of its columns, so it carries none.
/// </summary>
[ProtoContract, JSonSerializable]
public class FightRetryRatio
{
}
