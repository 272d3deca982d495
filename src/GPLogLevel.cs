/**
 * Use this to decide how important a message is.
 */
public enum GPLogLevel
{
    /// <summary>
    /// Implicit values 0 to 3 rise with severity, so ordered comparisons work.
    /// </summary>
    VERBOSE,
    INFO,
    WARNING,
    ERROR
}
