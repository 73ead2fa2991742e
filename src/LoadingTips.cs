/*
 * Open shows the panel and plays its default animation clip; Close only hides it.
 */
using UnityEngine;

/// <summary>
/// The loading screen.
/// </summary>
public class LoadingTips : FootballBehaviour
{
    public void Open()
    {
        CanvasGroup.Open();
        GetComponent<Animation>().Play();
    }

    public void Close()
    {
        CanvasGroup.Close();
    }
}
