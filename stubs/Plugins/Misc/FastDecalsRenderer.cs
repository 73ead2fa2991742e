// Stand-in for the decal plug-in's FastDecalsRenderer: keeps the last decal asked for and a count; draws nothing.
using UnityEngine;

public class FastDecalsRenderer : MonoBehaviour
{
    public int DecalCount { get; private set; }

    public Vector3 LastPosition { get; private set; }

    public Vector2 LastSize { get; private set; }

    public int LastAtlasIndex { get; private set; }

    public Color LastColor { get; private set; }

    public Quaternion LastRotation { get; private set; }

    public void DrawDecal(Vector3 position, Vector2 size, int atlasIndex, Color color, Quaternion rotation)
    {
        DecalCount++;
        LastPosition = position;
        LastSize = size;
        LastAtlasIndex = atlasIndex;
        LastColor = color;
        LastRotation = rotation;
    }
}
