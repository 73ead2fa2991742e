/*
 * Reusable unlock confirmation popup. Open fills the localized text with the cost, binds the given
 * callbacks to the unlock button and every cancel button, then shows the panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PanelMenuUnlock : FootballBehaviour
{
    public Text DescText;
    public Button UnlockButton;
    public Button[] CancelButtons;

    public void Open(int cost, Action onClickApply, Action onClickCancel, string localizationKey)
    {
        DescText.text = string.Format(Localization.Localize(localizationKey), cost);
        // Old listeners are removed first, so reopening the popup does not stack callbacks from
        // earlier opens.
        UnlockButton.onClick.RemoveAllListeners();

        UnlockButton.onClick.AddListener(() =>
        {
            onClickApply();
        });

        foreach (var button in CancelButtons)
        {
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() =>
            {
                onClickCancel();
            });
        }

        CanvasGroup.Open();
    }

    public void Close()
    {
        CanvasGroup.Close();
    }
}
