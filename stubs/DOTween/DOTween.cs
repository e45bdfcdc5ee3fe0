// Stand-in for DOTween (DG.Tweening), which no registry serves: Image.DOFade tweens the image's
// alpha from its current value over game time, driven by a behaviour on an object of the scene.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static void DOFade(this Image target, float endValue, float duration)
        {
            var tween = new GameObject("DOTween").AddComponent<Tween>();
            tween.target = target;
            tween.from = target.color.a;
            tween.to = endValue;
            tween.duration = duration;
        }
    }

    public class Tween : MonoBehaviour
    {
        internal Image target;
        internal float from, to, duration, elapsed;

        void Update()
        {
            elapsed += Time.deltaTime;
            Color color = target.color;
            color.a = from + (to - from) * Mathf.Clamp(elapsed / duration, 0, 1);
            target.color = color;
            if (elapsed >= duration)
            {
                Destroy(gameObject);
            }
        }
    }
}
