/*
 * Builds a name-to-sprite lookup from the CardSprites array so that card views can find their
 * icons by image name.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardGraphicSettings : FootballBehaviour
{
    public Sprite[] CardSprites;
    public Dictionary<string, Sprite> CardsDictionary = new Dictionary<string, Sprite>();

    /// <summary>
    /// Keys each sprite by its name. On a duplicate name the first sprite stays and an error is
    /// logged. A second call logs an error for every sprite, since the dictionary is never cleared.
    /// </summary>
    public void Initialize()
    {
        foreach (Sprite sprite in CardSprites)
        {
            if (!CardsDictionary.ContainsKey(sprite.name))
            {
                CardsDictionary.Add(sprite.name, sprite);
            }
            else
            {
                Debug.LogError("Ayni kart sprite isminden birden fazla var");
            }
        }
    }

    /// <summary>
    /// Returns null and logs an error when no sprite has that name, so a card whose image is
    /// missing shows a null sprite.
    /// </summary>
    public Sprite GetSpriteByName(string imageName)
    {
        if (CardsDictionary.ContainsKey(imageName))
        {
            return CardsDictionary[imageName];
        }
        else
        {
            Debug.LogError(imageName + " There is no card image with given parameter");
            return null;
        }

    }

}
