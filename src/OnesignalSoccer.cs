/*
 * Registers the game with the push service under a fixed app id, through one shared instance.
 */
using Push;

/// <summary>
/// The game's push-notification registration.
/// </summary>
public class OnesignalSoccer
{
    private const string mAppId = "ONESIGNAL_APP_ID";

    public static OnesignalSoccer Instance { get; } = new OnesignalSoccer();

    public void Initialize()
    {
        PushService.Register(mAppId, null);
    }
}
