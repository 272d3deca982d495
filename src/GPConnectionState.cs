/**
 * The state of connectivity to the Google Play Games services.
 */
public enum GPConnectionState
{
    /// <summary>
    /// Values rise with connection progress. Only 3 means connected, and the default is
    /// unconfigured.
    /// </summary>
    STATE_UNCONFIGURED = 0,     // the plugin was not configured during initialization
    STATE_DISCONNECTED = 1,     // the plugin was not connected to the Google Play Game Services
    STATE_CONNECTING = 2,       // the plugin is trying to connect to the Google Play Game Services
    STATE_CONNECTED = 3             // the plugin is successfully connected to the Google Play Game Services
}
