/// <summary>
/// CBranchEngine of PlayerInfoManager.
/// </summary>
public class CBranchEngine
{
}
