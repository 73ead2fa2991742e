/*
 * Sets up the cup-mode team panel for the season stored by WebConnection. Initialize runs only
 * once because of a guard flag, and Open calls it before showing the canvas group. It reads the
 * season number and the last reached team index, and keeps only the teams of that season. It then
 * fills one SeasonItems slot per team: the team at the last index becomes
 * WebConnection.CurrentTeam and is the only interactable one, while later teams are locked and get
 * lock icons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Enemy;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PanelCupMode : FootballBehaviour
{
	#region Fields

	private const string mTeamIconsPath = "TeamIcons/";

	private List<TeamItem> SeasonData;
	public TeamInfoPanel[] SeasonItems;
	public Text[] MinGoalCountTexts;

	private bool mIsInitied;

    #endregion

    #region Properties

    public Text SeasonText;

    private WebConnection mWebConnection
    {
        get { return WebConnection.Instance; }
    }

    private int mLastTeamIndex { get; set; }

    #endregion

    #region Initialization

    public void Initialize()
    {
        if(mIsInitied)
        {
            return;
        }

        mIsInitied = true;

        var cupModeData = mWebConnection.GetCupModeToPlayerPrefs();
        // Element 0 of the stored cup data is the season and element 1 is the last reached team
        // index, both converted from their stored form to int.
        var seasonIndex = Convert.ToInt32(cupModeData[0]);
        SeasonText.text = seasonIndex.ToString();

        mLastTeamIndex = Convert.ToInt32(cupModeData[1]);

        // The position of a team in SeasonData is the index used for SeasonItems in InitTeams, so
        // SeasonItems needs at least as many slots as the season has teams.
        SeasonData = mWebConnection.TeamsData.Teams.Where(t => t.Season == seasonIndex).ToList();

        Debug.Log("Panel cup mode.INitialize " + seasonIndex + " " + mLastTeamIndex);
        InitTeams();
        InitMinGoalCountTexts();
    }

    void InitMinGoalCountTexts()
    {
        var index = 0;
        foreach (var minGoalCountText in MinGoalCountTexts)
        {
            minGoalCountText.text = string.Format(Localization.Localize("MinGoalCount"), SeasonData[index].MinGoalCount);
            // The index steps by two, so text k shows the MinGoalCount of team 2k; for example the
            // third text reads SeasonData[4]. SeasonData must therefore hold at least
            // 2*(count-1)+1 teams.
            index += 2;
        }
    }

    void InitTeams()
    {
		Debug.Log ("Init teams");

        for(int i = 0; i < SeasonData.Count; i++)
        {
			var iconName = mTeamIconsPath + SeasonData [i].LogoName;
			// Resources.Load returns null for a missing sprite, so the ?? falls back to the
			// generic unknown-team icon.
			Sprite icon = Resources.Load<Sprite> (iconName) ?? Resources.Load<Sprite> ("TeamIcons/Team_Unknown");
            var item = SeasonData[i];
            var teamName = item.Name;
            var isInteract = false;

            // Example with mLastTeamIndex 2: teams 0 and 1 keep their normal icons with isInteract
            // false, team 2 is interactable and becomes the current team, and teams 3 and up get
            // SetInteraction(false) and a lock sprite.
            if (mLastTeamIndex == i)
            {
                isInteract = true;
                mWebConnection.CurrentTeam = item;
            }
            else if (mLastTeamIndex < i)
			{
				SeasonItems[i].SetInteraction(false);
				icon = Resources.Load<Sprite> (iconName + "_Lock") ?? Resources.Load<Sprite> ("TeamIcons/Team_Unknown_Lock");
            }

            SeasonItems[i].RefreshTeam(icon, teamName, item, isInteract);
		}
	}

    public void Open()
    {
        Initialize();

        Extensions.Open(CanvasGroup);
    }

    public void Close()
    {
        Extensions.Close(CanvasGroup);
    }

    #endregion
}
