/*
 * Reloads the first loaded scene, by its path, when this UI element is clicked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class LevelReset : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData data)
    {
        SceneManager.LoadScene (SceneManager.GetSceneAt(0).path);
    }


    private void Update()
    {
    }
}
