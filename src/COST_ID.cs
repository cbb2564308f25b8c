/// <summary>
/// What a shop row is paid with.
/// </summary>
public enum COST_ID
{
	None = 0,
	Cash,
	Diamond,
}
