/// <summary>
/// Item kind of a formula result (FormulaConfigure.Item1Type to Item4Type). Values come from data
/// and no code names one, so it declares no members.
/// </summary>
public enum ITEM_TYPE
{
}
