/// <summary>
/// Two app request states: Pending, which is 0, and Deleted.
/// </summary>
public enum FBAppRequestState
{
	Pending,
	Deleted
}
