using UnityEngine;

/// <summary>
/// Boot object of the lobby scene: hands its SocialManager and the SoundManager prefab to WebConnection.
/// </summary>
public class LobbyManager : MonoBehaviour
{
    public SocialManager SocialManager;
    public SoundManager SoundManager;

    void Start()
    {
        WebConnection.Instance.Initialize(this);
    }
}
