using System.IO;
using UnityEngine;

/// <summary>
/// Puts the shirt name and number on each menu character's kit. The name and the number each get a
/// texture, the two are combined into one texture that goes on the body material, and each texture
/// is saved as a PNG at the character's paths (with its IsForma*Saved flag), so that the next start
/// loads the files instead of making them again.
/// </summary>
public class AddTextToTexture : MonoBehaviour
{
    #region Fields

    private const int mTextureWidth = 256;
    private const int mTextureHeight = 128;

    public PanelCharacterSelection PanelCharacterSelection;

    #endregion

    #region Public Methods

    /// <summary>
    /// Once, when the character panel is first built: every character's paths and flags, and the
    /// textures saved by an earlier run.
    /// </summary>
    public void InitForma()
    {
        foreach (MenuCharacter character in PanelCharacterSelection.CharPrefabs)
            InitForma(character);
    }

    /// <summary>
    /// On focus: a character whose kit has no saved text yet gets its name and number; then the kit
    /// shows them.
    /// </summary>
    public void InitDefaultNameNumber(MenuCharacter character)
    {
        // Training focuses its character before the character panel is ever built.
        if (character.FormaCombineTexturePath == null)
            InitForma(character);
        if (!character.IsFormaCombineSaved)
        {
            MakeName(character, ShirtName(character));
            MakeNumber(character, ShirtNumber(character));
            Combine(character);
        }
        SetMaterial(character);
    }

    public void SetFormaNameTo(MenuCharacter character, string formaName)
    {
        MakeName(character, formaName);
        Combine(character);
    }

    public void SetFormaNumberTo(MenuCharacter character, string formaNumber)
    {
        MakeNumber(character, formaNumber);
        Combine(character);
    }

    /// <summary>The name and number go on the kit material the character wears now.</summary>
    public void SetMaterial(MenuCharacter character)
    {
        character.BodyMesh.material.mainTexture = character.FormaCombineTexture;
    }

    #endregion

    #region Textures

    private static void InitForma(MenuCharacter character)
    {
        character.InitializeForma();
        if (character.IsFormaNameSaved)
            character.FormaNameTexture = Load(character.FormaNameTexturePath, ShirtName(character));
        if (character.IsFormaNumberSaved)
            character.FormaNumberTexture = Load(character.FormaNumberTexturePath, ShirtNumber(character));
        if (character.IsFormaCombineSaved)
            character.FormaCombineTexture = Load(character.FormaCombineTexturePath, ShirtText(character));
    }

    private void MakeName(MenuCharacter character, string formaName)
    {
        character.FormaNameTexture = Save(Make(formaName), character.FormaNameTexturePath);
        character.SaveFormaName(true);
    }

    private void MakeNumber(MenuCharacter character, string formaNumber)
    {
        character.FormaNumberTexture = Save(Make(formaNumber), character.FormaNumberTexturePath);
        character.SaveFormaNumber(true);
    }

    /// <summary>Name and number on one texture, put on the kit.</summary>
    private void Combine(MenuCharacter character)
    {
        character.FormaCombineTexture = Save(Make(ShirtText(character)), character.FormaCombineTexturePath);
        character.SaveFormaCombine(true);
        SetMaterial(character);
    }

    /// <summary>A texture carrying the text, named after it.</summary>
    private static Texture2D Make(string text)
    {
        return new Texture2D(mTextureWidth, mTextureHeight) { name = text };
    }

    private static Texture2D Save(Texture2D texture, string path)
    {
        File.WriteAllBytes(path, texture.EncodeToPNG());
        return texture;
    }

    private static Texture2D Load(string path, string text)
    {
        Texture2D texture = Make(text);
        texture.LoadImage(File.ReadAllBytes(path));
        return texture;
    }

    /// <summary>The saved shirt name; the player's name when it is empty, as CharacterCustomization shows it.</summary>
    private static string ShirtName(MenuCharacter character)
    {
        string formaName = PlayerPrefs.GetString("FormaName" + character.Id, string.Empty);
        return string.IsNullOrEmpty(formaName) ? WebConnection.Instance.UserName : formaName;
    }

    private static string ShirtNumber(MenuCharacter character)
    {
        return PlayerPrefs.GetString("FormaNumber" + character.Id, string.Empty);
    }

    private static string ShirtText(MenuCharacter character)
    {
        return (ShirtName(character) + " " + ShirtNumber(character)).Trim();
    }

    #endregion
}
