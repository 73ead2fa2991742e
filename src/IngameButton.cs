using System;
using UnityEngine;

/// <summary>
/// A button of the match's UI.
/// </summary>
public class IngameButton : MonoBehaviour
{
    public void Initialize(IngameUIManager ingameUIManager, Action onClick, bool isActive)
    {
    }
}
