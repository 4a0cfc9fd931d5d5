/// <summary>
/// SE_BS , SE_SM
/// </summary>
public enum E_MaidContract
{ 
    /// <summary>
    /// -1 means no contract; the contract kinds are 0 and 1.
    /// </summary>
    NoContract = -1,
    BigContract = 0,
    SmallContract = 1,
}
