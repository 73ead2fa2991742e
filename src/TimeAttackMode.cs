/// <summary>
/// The Time Attack game mode.
/// </summary>
public class TimeAttackMode : GameMode
{
}
