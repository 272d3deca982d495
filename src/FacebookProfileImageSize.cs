/// <summary>
/// Four lower-case profile image sizes: large, normal, small and square.
/// </summary>
public enum FacebookProfileImageSize
{
	large,
	normal,
	small,
	square
}
