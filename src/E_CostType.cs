/// <summary>
/// Currency a cost is paid in: Sliver is 0, Gold is 1 and MCoin is 2.
/// </summary>
public enum E_CostType
{
    Sliver = 0,
    Gold,
    MCoin,
}
