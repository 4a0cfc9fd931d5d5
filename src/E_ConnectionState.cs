/// <summary>
/// Connection modes numbered from 0: online, offline and local.
/// </summary>
public enum E_ConnectionState
{
    Online = 0,
    Offline,
    Local,
}
