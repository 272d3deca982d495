/**
 * Contains the possible type of Achievement.
 */
public enum GPAchievementType
{
    /// <summary>
    /// Standard is 0, incremental 1; default is standard.
    /// </summary>
    TYPE_STANDARD = 0,
    TYPE_INCREMENTAL = 1
}
