/// <summary>
/// Numbered banner sizes from 1 to 5, plus three activity result codes.
/// </summary>
public enum GADBannerSize 
{ 
BANNER = 1,
SMART_BANNER = 2,
FULL_BANNER = 3, 
LEADERBOARD = 4,
MEDIUM_RECTANGLE = 5
}

public enum AdroidActivityResultCodes{
	RESULT_OK = -1,
	RESULT_CANCELED = 0,
	RESULT_FIRST_USER = 1
}
