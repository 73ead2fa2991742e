/*
 * Shows a localized result message with a single button. Open clears the button's listeners and
 * then binds exactly one action: on success it plays a click sound and shares an image through
 * WebConnection under a "Share" label; otherwise it closes the panel under an "OK" label.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PanelShare : FootballBehaviour
{
    public Text DescText;

    public Button ShareButton;

    public void Open(string localizationKey, bool isSuccess)
    {
        DescText.text = Localization.Localize(localizationKey);
        Extensions.Open(CanvasGroup);

        ShareButton.onClick.RemoveAllListeners();

        if(isSuccess)
        {
            ShareButton.onClick.AddListener(SharePicture);
            // The label is the first Text component found under the button.
            ShareButton.GetComponentInChildren<Text>().text = Localization.Localize("Share");
        }
        else
        {
            ShareButton.onClick.AddListener(Close);
            ShareButton.GetComponentInChildren<Text>().text = Localization.Localize("OK");
        }
    }

    public void Close()
    {
        Extensions.Close(CanvasGroup);
    }

    public void SharePicture()
    {
        WebConnection.Instance.SoundManager.PlayMenuSounds(MenuSoundTypes.OtherButtons);
        WebConnection.Instance.NativeShareImage();
    }
}
