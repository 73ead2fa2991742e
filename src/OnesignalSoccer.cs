/// <summary>
/// The game's push-notification registration.
/// </summary>
public class OnesignalSoccer
{
    public static OnesignalSoccer Instance { get; } = new OnesignalSoccer();

    public void Initialize()
    {
    }
}
