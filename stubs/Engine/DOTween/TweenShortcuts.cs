// Stand-in for the DOTween tweening library: the DOMove, DOScale and DOFade shortcuts the game calls
// on transforms and raw images. Each makes a tween that sets its end value when it completes, after its duration.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenShortcuts
    {
        public static Tween DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return new Tween(() => target.position = endValue, duration);
        }

        public static Tween DOScale(this Transform target, float endValue, float duration)
        {
            return new Tween(() => target.localScale = new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tween DOFade(this RawImage target, float endValue, float duration)
        {
            return new Tween(() =>
            {
                Color color = target.color;
                color.a = endValue;
                target.color = color;
            }, duration);
        }
    }
}
