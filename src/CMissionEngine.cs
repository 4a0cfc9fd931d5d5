/// <summary>
/// CMissionEngine of PlayerInfoManager.
/// </summary>
public class CMissionEngine
{
}
