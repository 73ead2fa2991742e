/*
 * Keeps the player summary widgets (name, level, XP bars, skill-card and trophy totals) in step
 * with values read from WebConnection.Instance. Both Initialize overloads, one for the menu UI
 * manager and one for the in-game UI manager, call WebConnection's SetNullOn…Event methods,
 * subscribe the two total-refresh methods and refresh everything. OnDestroy calls the same
 * SetNullOn… methods again. Each value goes to every element of its array, so one value can be
 * shown in several places at once.
 */
using UnityEngine.UI;

public class MenuPlayerProperties : FootballBehaviour
{
    public Text[] NameLabels;
    public Text[] LevelLabels;
    public Text[] TotalSkillCardLabels;
    public Text[] TotalThrophyLabels;
    public Slider[] XpBars;

    private WebConnection mWebConnection;
    private MenuUIManager mMenuUiManager;
    private IngameUIManager mIngameUiManager;

    public void Initialize(MenuUIManager menuUiManager)
    {
        mMenuUiManager = menuUiManager;
        InitWebConnection();

        // The SetNullOn… calls come before subscribing, both here and in the in-game overload.
        mWebConnection.SetNullOnUpdateSkillCardEvent();
        mWebConnection.SetNullOnUpdateTrophyEvent();

        mWebConnection.OnUpdateSkillCard += RefreshTotalSkillCardLabels;
        mWebConnection.OnUpdateTrophy += RefreshTotalThrophyLabels;

        RefreshAll();
    }

    public void Initialize(IngameUIManager ingameUiManager)
    {
        mIngameUiManager = ingameUiManager;

        InitWebConnection();

        mWebConnection.SetNullOnUpdateSkillCardEvent();
        mWebConnection.SetNullOnUpdateTrophyEvent();

        mWebConnection.OnUpdateSkillCard += RefreshTotalSkillCardLabels;
        mWebConnection.OnUpdateTrophy += RefreshTotalThrophyLabels;

        RefreshAll();
    }

    private void OnDestroy()
    {
        // Null when neither Initialize nor any Refresh method has run, so there is nothing to
        // clear.
        if (mWebConnection != null)
        {
            mWebConnection.SetNullOnUpdateSkillCardEvent();
            mWebConnection.SetNullOnUpdateTrophyEvent();
        }
    }

    public void Open()
    {
        RefreshAll();
        CanvasGroup.Open();
    }

    public void Close()
    {
        CanvasGroup.Close();
    }

    public void RefreshNameLabels()
    {
        InitWebConnection();

        foreach (var nameLabel in NameLabels)
        {
            nameLabel.text = mWebConnection.UserName;
        }
    }

    public void RefreshLevel()
    {
        InitWebConnection();
        int level;
        if (mWebConnection != null)
        {
            level = mWebConnection.CharacterLevel;
        }
        else
        {
            level = WebConnection.Instance.CharacterLevel;
        }

        foreach (var levelLabel in LevelLabels)
        {
            levelLabel.text = level.ToString();
        }

        // Progress within the current level: 250 XP gives 50, and 100 XP gives 0.
        int levelXp = mWebConnection.CharacterXp % 100;
        foreach (var xpBar in XpBars)
        {
            xpBar.value = levelXp;
        }
    }

    public void RefreshTotalSkillCardLabels()
    {
        InitWebConnection();

        foreach (var skillCardLabel in TotalSkillCardLabels)
        {
            // Unlike the other refreshes, skill-card labels that are null or inactive in the
            // hierarchy are skipped.
            if (skillCardLabel != null && skillCardLabel.gameObject.activeInHierarchy)
            {
                skillCardLabel.text = mWebConnection.CharacterSkillPoint.ToString();
            }
        }
    }

    public void RefreshTotalThrophyLabels()
    {
        InitWebConnection();

        foreach (var throphyLabel in TotalThrophyLabels)
        {
            throphyLabel.text = mWebConnection.CharacterTrophy.ToString();
        }
    }

    /// <summary>
    /// Fills the cached reference on first use, so the Refresh methods also work when Initialize
    /// has not run.
    /// </summary>
    private void InitWebConnection()
    {
        if (mWebConnection == null)
        {
            mWebConnection = WebConnection.Instance;
        }
    }

    public void RefreshAll()
    {
        RefreshLevel();
        RefreshNameLabels();
        RefreshTotalThrophyLabels();
        RefreshTotalSkillCardLabels();
    }

    private int CalculateLevel()
    {
        // One level per 100 XP, starting at 1: 0 XP → 1, 250 XP → 3. With -150 XP the sum is 0,
        // and the clamp makes it 1.
        int level = mWebConnection.CharacterXp / 100 + 1;
        return level > 1 ? level : 1;
    }
}
