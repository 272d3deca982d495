/**
 * The time span for which to load scores.
 */
public enum GPBoardTimeSpan
{
    /// <summary>
    /// Declared in reverse order: TODAY is 0 and the default.
    /// </summary>
    ALL_TIME = 2,
    WEEK = 1,
    TODAY = 0
}
