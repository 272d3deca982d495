/**
 * Describes the gender of a user.
 */
public enum GoogleGender
{
    /// <summary>
    /// Unknown is 0, so an unset value reads as unknown.
    /// </summary>
    Unknown = 0,
    Male = 1,
    Female = 2
};
