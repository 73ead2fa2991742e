/*
 * Shows one selectable team entry. RefreshTeam displays the team's image, name and toggle state
 * and remembers the team; a click then makes that team the current team on the shared
 * WebConnection and plays a selection sound.
 */
using System.CodeDom;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TeamInfoPanel : MonoBehaviour,  IPointerClickHandler
{
    public Toggle TeamToggle;

    public Image TeamImage;

    public Text TeamName;

    WebConnection mWebConnection { get { return WebConnection.Instance; } }

    TeamItem mTeam { get; set; }

    public void RefreshTeam(Sprite teamSprite, string teamName,TeamItem team, bool isOn = false)
    {
        if (teamSprite != null)
        {
            TeamImage.sprite = teamSprite;
        }

        // The name shows as ??? when the toggle is not interactable, so SetInteraction must be
        // called before RefreshTeam for the right text to appear.
        TeamName.text = TeamToggle.interactable ? teamName : "???";
        TeamToggle.isOn = isOn;
        mTeam = team;
    }

    public void SetInteraction(bool isOn)
    {
        TeamToggle.interactable = isOn;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        mWebConnection.CurrentTeam = mTeam;
        mWebConnection.SoundManager.PlayMenuSounds(MenuSoundTypes.TAKIM_SEC_CUP_MODE);
    }

}
