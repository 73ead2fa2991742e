// Stand-in for Unity's UnityEngine.CanvasGroup: keeps alpha and the interactable / blocksRaycasts
// flags; Selectable.IsInteractable reads interactable from the groups above a control.
namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;

        public bool interactable { get; set; } = true;

        public bool blocksRaycasts { get; set; } = true;
    }
}
