/**
 * Contains the possible state of Achievement.
 */
public enum GPAchievementState
{
    /// <summary>
    /// Unlocked is 0, so an uninitialised value reads as unlocked.
    /// </summary>
    STATE_UNLOCKED = 0, 
    STATE_REVEALED = 1,
    STATE_HIDDEN = 2
}
