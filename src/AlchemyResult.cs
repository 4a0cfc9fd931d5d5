/// <summary>
/// Alchemy outcome codes numbered from 0: None, Perfect, Success and Fail.
/// </summary>
public enum AlchemyResult
{
    None,   // == 0
    Perfect,// == 1
    Success,// == 2
    Fail,   // == 3
}
