/// <summary>
/// Kind of an item: currencies are counted, consume items are counted and go on the consume bar,
/// object items are single pieces with a uid and a level.
/// </summary>
public enum ITEM_TYPE
{
	None = 0,
	Wealth,
	Consume,
	Object,
}
