/*
 * Derives the player's level from the stored XP and refreshes the menu level display. Initialize
 * must run first to set both references.
 */
using UnityEngine;

public class CharacterLevel : FootballBehaviour
{
    public const int MATCH_FINISH_POINT = 4;
    private CharacterManager mCharacterManager;
    public int LevelNumber;
    public int CurrentGainedXp;
    private WebConnection mWebConnection;

    public void Initialize(CharacterManager characterManager)
    {
        mWebConnection = WebConnection.Instance;
        mCharacterManager = characterManager;
    }

    public void GainXp(int xp)
    {

    }

    public void RefreshLevel()
    {
        LevelNumber = CalculateLevel();
        mCharacterManager.IngameManager.IngameUIManager.MenuPlayerProperties.RefreshLevel();
    }

    /// <summary>
    /// Each 100 XP adds a level, starting at 1. For example, 250 XP gives 250 / 100 + 1 = 3.
    /// Integer division truncates, so 99 XP gives 1, and any result below 1 is raised to 1.
    /// </summary>
    public int CalculateLevel()
    {
        int level = (mWebConnection.CharacterXp / 100) + 1;
        return level > 1 ? level : 1;
    }
}
