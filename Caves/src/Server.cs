/// <summary>
/// Back-end the build talks to. Release_Local uses the release game id with the room server on
/// the local machine; Staging and Local use the staging login keys.
/// </summary>
public enum Server
{
    Staging,
    Release_Local,
    Local
}
