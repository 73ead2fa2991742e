/*
 * Shows statistics for the characters. Initialize must run before Open, because it sets
 * MenuUiManager and WebConnection. On the first Open the statistics for every key in
 * WebConnection.PlayerStatisticDict are copied into a local dictionary, and later opens reuse that
 * snapshot. Each Open syncs the toggles to the character currently selected in
 * PanelCharacterSelect and fills the labels. Toggle events go to OnSelectCharacter, which switches
 * the character through PanelCharacterSelect and refreshes the labels.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelProfile : FootballBehaviour
{
    #region Fields

    public Text CharNameText;
    public Text GoalCountText;
    public Text DribbleCountText;
    public Text PassedManText;
    public Text RunDistanceText;
    public Text GainedSkillCardText;
    public Text GainedTrophyText;
    public Renderer BgRenderer;

    public Toggle[] CharToggles;

    /// <summary>
    /// Keyed by character name. Looking up a selected name that was not among the
    /// PlayerStatisticDict keys throws KeyNotFoundException.
    /// </summary>
    private Dictionary<string, PlayerStatistics> mPlayerStatistics;

    /// <summary>
    /// Lets OnSelectCharacter ignore events for the character that is already shown.
    /// </summary>
    private int mLastSelectedCharId;

    private bool mIsInited;

    private bool mIsFirstOpen = true;

    #endregion

    #region Properties

    public MenuUIManager MenuUiManager { get; set; }
    public WebConnection WebConnection { get; set; }

    #endregion

    #region Initialization

    public void Initialize(MenuUIManager menuUiManager)
    {
        MenuUiManager = menuUiManager;

        WebConnection = global::WebConnection.Instance;
    }

    #endregion

    #region Open&Close

    public void Open()
    {
        Extensions.Open(CanvasGroup);
        BgRenderer.enabled = true;
        MenuUiManager.PanelCharacterSelect.Initialize(true);

        // OnSelectCharacter drops every call until this flag has been set by a first Open.
        if (!mIsInited)
        {
            mIsInited = true;
        }
    
        // The snapshot is taken only once, so changes made to the statistics after the first open
        // are not shown here.
        if(mIsFirstOpen)
        {
            mPlayerStatistics = new Dictionary<string, PlayerStatistics>();
            foreach(var item in WebConnection.PlayerStatisticDict)
            {
                var statistic = WebConnection.GetPlayerStatistics(item.Key);
                mPlayerStatistics.Add(item.Key, statistic);
            }
            mIsFirstOpen = false;
        }
        InitToggleChars();

        var selectedPlayerName = MenuUiManager.PanelCharacterSelect.SelectedChar.Name;
        RefreshLabels(selectedPlayerName, mPlayerStatistics[selectedPlayerName]);
    }

    public void RefreshLabels(string charName, PlayerStatistics statistic)
    {
        CharNameText.text = charName;
        GoalCountText.text = statistic.GoalCount.ToString();
        DribbleCountText.text = statistic.DribbleCount.ToString();
        PassedManText.text = statistic.PassedManCount.ToString();
        RunDistanceText.text = statistic.RunDistance.ToString();
        GainedSkillCardText.text = statistic.GainedSkillCard.ToString();
        GainedTrophyText.text = statistic.GainedTrophy.ToString();
    }

    public void Close()
    {
        BgRenderer.enabled = false;
        Extensions.Close(CanvasGroup);
    }

    #endregion

    void InitToggleChars()
    {
        for(int i = 0; i < CharToggles.Length; i++)
        {
            // Toggle positions are compared with SelectedChar.Id, so the CharToggles array must be
            // ordered by character id.
            if(i == MenuUiManager.PanelCharacterSelect.SelectedChar.Id)
            {
                CharToggles[i].isOn = true;
                mLastSelectedCharId = i;
            }
            else
            {
                CharToggles[i].isOn = false;
            }
        }
    }

    void SelectCharacter(int id)
    {
        mLastSelectedCharId = id;
        MenuUiManager.PanelCharacterSelect.SetCharacter(id);

        // The name is read after SetCharacter, so the labels follow the newly chosen character.
        var selectedPlayerName = MenuUiManager.PanelCharacterSelect.SelectedCharItem.Name;
        RefreshLabels(selectedPlayerName, mPlayerStatistics[selectedPlayerName]);
    }

    #region Events

    public void OnSelectCharacter(int id)
    {
        // Re-selecting the current character, or any call before the first Open, does nothing: no
        // label refresh and no sound.
        if(id == mLastSelectedCharId)
        {
            return;
        }

        if(!mIsInited)
        {
            return;
        }

        SelectCharacter(id);
        WebConnection.SoundManager.PlayMenuSounds(MenuSoundTypes.PlayerSelection);
    }

    #endregion
}
