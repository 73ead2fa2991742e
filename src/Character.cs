/// <summary>
/// A character's ownership, saved as an int in CharacterItem.State and BUY_CHARACTERS.
/// </summary>
public class Character
{
    public enum CharacterState
    {
        Locked = 0,
        Owned = 1,
        Activated = 2
    }
}
