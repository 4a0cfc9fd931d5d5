/// <summary>
/// Entity kind codes 1 to 5: dialog, battle, alchemy, explore and newbie.
/// </summary>
public enum E_EntityType
{
	Type_Dialog = 1,
	Type_Battle = 2,
	Type_Alchemy = 3,
	Type_Explore=4,
	Type_Newbie=5,
}
