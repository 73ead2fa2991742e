using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One character tile of the character shop.
/// </summary>
public class CharacterMarketProperty : MonoBehaviour
{
    public CanvasGroup LockCanvasGroup;
    public Text CostText;
    public Toggle Toggle;
}
