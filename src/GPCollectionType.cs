/// <summary>
/// Which score collection to use: GLOBAL is 0, FRIENDS is 1.
/// </summary>
public enum GPCollectionType
{
    GLOBAL = 0,
    FRIENDS = 1
}
