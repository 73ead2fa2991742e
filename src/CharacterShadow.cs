/*
 * Draws a flat shadow decal under a character through the scene's FastDecalsRenderer. Awake finds
 * the renderer once. Each Update, while the character is above the ground height, draws a decal of
 * DecalSize and DecalColor at the character's x and z on that height.
 */
using UnityEngine;

public class CharacterShadow : FootballBehaviour
{
    FastDecalsRenderer mFastDecalsRenderer;
    public float shadowYRotation;
    public SkinnedMeshRenderer BodyRenderer;
    public Vector2 DecalSize;
    public Color DecalColor = Color.white;
    float mGroundY = -.01f;
    Quaternion decalRotation;
    Vector3 decalPosition;

    private void Awake()
    {
        mFastDecalsRenderer = FindObjectOfType<FastDecalsRenderer>();
    }

    private void Update()
    {
        if (mFastDecalsRenderer)
        {
            // At or below -0.01 no decal is drawn that frame. Nothing is drawn at all if no
            // renderer was found.
            if (Transform.position.y > mGroundY)
            {
                decalRotation = Quaternion.Euler(270f, -shadowYRotation, 0f);
                decalPosition = new Vector3(Transform.position.x, mGroundY, Transform.position.z);
                mFastDecalsRenderer.DrawDecal(decalPosition, DecalSize, 0, DecalColor, decalRotation);
            }
        }
    }


}
