/// <summary>
/// Numbered outcomes of an in-app resolution, with success as zero.
/// </summary>
public enum GADInAppResolution
{
    RESOLUTION_SUCCESS            =  0,
    RESOLUTION_FAILURE            =  1,
    RESOLUTION_INVALID_PRODUCT    =  2,
    RESOLUTION_CANCELLED          =  3
}
