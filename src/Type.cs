/// <summary>
/// A platform prefab's difficulty: MultiTierPlatformSpawner lets Easy, then Medium, then Difficult
/// spawn as the distance grows.
/// </summary>
public enum Type
{
	Easy,
	Medium,
	Difficult
}
