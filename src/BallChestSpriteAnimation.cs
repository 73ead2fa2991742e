/*
 * Sets the inherited Image's sprite to the SpriteSheets entry at the given index.
 */
using UnityEngine;

public class BallChestSpriteAnimation : FootballBehaviour {

    public Sprite[] SpriteSheets;

    public void SetSpriteTo(int index) {
        Image.sprite = SpriteSheets[index];
    }
}
