/// <summary>
/// Kinds of app request action: send, ask for, turn, or undefined.
/// </summary>
public enum FBAppRequestActionType
{
	Send,
	AskFor,
	Turn,
	Undefined
}
