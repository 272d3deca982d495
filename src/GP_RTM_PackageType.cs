/// <summary>
/// Reliable (0) and unreliable (1) package kinds, matching the message type values.
/// </summary>
public enum GP_RTM_PackageType
{
    RELIABLE      = 0,
    UNRELIABLE    = 1
}
