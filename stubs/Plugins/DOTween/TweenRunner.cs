// Stand-in for DOTween's hidden updater component (DG.Tweening.Core.DOTweenComponent): advances the tweens
// each frame by Time.deltaTime.
using UnityEngine;

namespace DG.Tweening.Core
{
    internal class TweenRunner : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Step(Time.deltaTime);
        }
    }
}
