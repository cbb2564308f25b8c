/// <summary>
/// Every item of the game. The value is the index into LocalSaveData.l_own_class_items, so members
/// are only ever added at the end; the tables name them as written here.
/// </summary>
public enum ITEM_ID
{
	None = 0,

	// currencies
	Wealth_Diamond,
	Wealth_Bluestar,
	Wealth_Gold,

	// gems (consume items that coupons grant)
	GEM_SMALL,
	GEM_MEDIUM,
	GEM_BIG,

	// consume items
	Consume_Potion,
	Consume_Elixir,
	Consume_Bomb,

	// object items (crafted and worn)
	Object_Sword,
	Object_Shield,
	Object_Helmet,
	Object_Boots,
	Object_Armor,
	Object_Ring,
}
