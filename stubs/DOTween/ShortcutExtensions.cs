// Stand-in for DOTween (DG.Tweening): the shortcut tweens src/ calls, each moving a value linearly to its end value.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static void DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            float startY = target.anchoredPosition.y;
            TweenRunner.Add(new Tween(target, duration, t =>
            {
                Vector2 pos = target.anchoredPosition;
                pos.y = Mathf.Lerp(startY, endValue, t);
                target.anchoredPosition = pos;
            }));
        }

        public static void DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            Vector2 start = target.anchoredPosition;
            TweenRunner.Add(new Tween(target, duration, t => target.anchoredPosition = Vector2.Lerp(start, endValue, t)));
        }

        // Serves Image and Text alike: both are Graphics.
        public static void DOFade(this Graphic target, float endValue, float duration)
        {
            float startAlpha = target.color.a;
            TweenRunner.Add(new Tween(target, duration, t =>
            {
                Color color = target.color;
                color.a = Mathf.Lerp(startAlpha, endValue, t);
                target.color = color;
            }));
        }
    }
}
