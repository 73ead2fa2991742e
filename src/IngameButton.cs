using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A button of the match's UI: a tap runs the action it was initialized with.
/// </summary>
public class IngameButton : MonoBehaviour, IPointerClickHandler
{
    private Action mOnClick;

    public void Initialize(IngameUIManager ingameUIManager, Action onClick, bool isActive)
    {
        mOnClick = onClick;
        gameObject.SetActive(isActive);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        mOnClick();
    }
}
