using UnityEngine;

/// <summary>
/// Puts the shirt name and number on the kit.
/// </summary>
public class AddTextToTexture : MonoBehaviour
{
    public void InitForma()
    {
    }

    public void InitDefaultNameNumber(MenuCharacter menuCharacter)
    {
    }

    public void SetFormaNameTo(MenuCharacter menuCharacter, string formaName)
    {
    }

    public void SetFormaNumberTo(MenuCharacter menuCharacter, string formaNumber)
    {
    }

    public void SetMaterial(MenuCharacter menuCharacter)
    {
    }
}
