using System;
using UnityEngine.UI;

/// <summary>
/// Tells the player how many skill cards are missing and leads to the shop. It opens over the
/// character or kit screen; the shop and the back key return to that screen (PrevMenuState).
/// </summary>
public class PanelNotEnoughCard : FootballBehaviour
{
    public Text RequiredCardText;
    public Button ShopButton;
    public Button CloseButton;

    private Action mOnClose;

    /// <summary>
    /// onShopClose reopens the screen beneath when the popup closes; showShopButton shows the way
    /// to the shop.
    /// </summary>
    public void Open(Action onShopClose, bool showShopButton)
    {
        MainGameManager gameManager = MainGameManager.Instance;
        gameManager.PrevMenuState = gameManager.currentState == MenuStates.CharacterSelect ? MenuStates.CharacterSelect : MenuStates.Customization;
        gameManager.currentState = MenuStates.NotEnoughCard;
        mOnClose = onShopClose;

        RequiredCardText.text = RequiredSkillCard(gameManager).ToString();
        ShopButton.gameObject.SetActive(showShopButton);
        ShopButton.onClick.RemoveAllListeners();
        ShopButton.onClick.AddListener(() => gameManager.SetStateTo(MenuStates.SkillShop));
        CloseButton.onClick.RemoveAllListeners();
        CloseButton.onClick.AddListener(Back);
        CanvasGroup.Open();
    }

    public void Close()
    {
        CanvasGroup.Close();
    }

    private void Back()
    {
        Close();
        MainGameManager.Instance.currentState = MainGameManager.Instance.PrevMenuState;
        mOnClose();
    }

    /// <summary>The character's shortfall (PanelCharacterSelection) or the previewed kit's.</summary>
    private static int RequiredSkillCard(MainGameManager gameManager)
    {
        MenuUIManager ui = gameManager.MenuUIManager;
        if (gameManager.PrevMenuState == MenuStates.CharacterSelect)
            return ui.PanelCharacterSelect.RequiredSkillCard;
        return ui.PanelCustomize.FormaProperties[ui.PanelCustomize.TempFormaId].Price - WebConnection.Instance.CharacterSkillPoint;
    }
}
