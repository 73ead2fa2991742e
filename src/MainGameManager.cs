using UnityEngine;

/// <summary>
/// The menu's state machine.
/// </summary>
public class MainGameManager : MonoBehaviour
{
    #region Fields

    private static MainGameManager mInstance;

    #endregion

    #region Properties

    public MenuUIManager MenuUIManager;
    public PanelCharacterSelection PanelCharSelection;
    public MenuStates currentState;
    public MenuStates PrevMenuState;

    public static MainGameManager Instance
    {
        get { return mInstance != null ? mInstance : (mInstance = FindObjectOfType(typeof(MainGameManager)) as MainGameManager); }
    }

    #endregion

    public void Initialize()
    {
    }

    public void SetStateTo(MenuStates state)
    {
    }
}
