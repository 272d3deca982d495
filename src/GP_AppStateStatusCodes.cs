/**
 * Generic status codes that can be returned by the API.
 *
 * See http://developer.android.com/reference/com/google/android/gms/appstate/AppStateStatusCodes.html
 */
public enum GP_AppStateStatusCodes
{
    /// <summary>
    /// Values 8 to 13 and 16 to 1999 have no member. Casting an unlisted code still succeeds but
    /// prints as a number.
    /// </summary>
    STATUS_OK                               = 0,
    STATUS_INTERNAL_ERROR                   = 1,
    STATUS_CLIENT_RECONNECT_REQUIRED        = 2,
    STATUS_NETWORK_ERROR_STALE_DATA         = 3,
    STATUS_NETWORK_ERROR_NO_DATA            = 4,
    STATUS_NETWORK_ERROR_OPERATION_DEFERRED = 5,
    STATUS_NETWORK_ERROR_OPERATION_FAILED   = 6,
    STATUS_DEVELOPER_ERROR                  = 7,
    STATUS_INTERRUPTED                      = 14, // Google Play services service is currently being updated.
    STATUS_TIMEOUT                          = 15,

    /** Status codes that apply to AppState.update() calls */
    STATUS_WRITE_OUT_OF_DATE_VERSION        = 2000,
    /// <summary>
    /// Codes in the 2000 range apply only to the AppState calls named above.
    /// </summary>
    STATUS_WRITE_SIZE_EXCEEDED              = 2001,

    /** Status codes that apply to AppState.get() calls */
    STATUS_STATE_KEY_NOT_FOUND              = 2002,

    /** Status codes that apply to all AppState calls using a key */
    STATUS_STATE_KEY_LIMIT_EXCEEDED         = 2003,
}
