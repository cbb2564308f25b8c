/// <summary>
/// What the action reward panel asks for: None is rating the game, the others a social action.
/// </summary>
public enum ActionRewardType
{
	None,
	FacebookLike,
	TwitterFollow,
}
