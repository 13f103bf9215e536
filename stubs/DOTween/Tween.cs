// Stand-in for DOTween (DG.Tweening): one running tween, applying its progress (0 to 1) to its target.
using System;

namespace DG.Tweening
{
    public class Tween
    {
        private readonly UnityEngine.Object _target;
        private readonly float _duration;
        private readonly Action<float> _apply;
        private float _elapsed;

        public Tween(UnityEngine.Object target, float duration, Action<float> apply)
        {
            _target = target;
            _duration = duration;
            _apply = apply;
        }

        /// <summary>
        /// Advances by deltaTime; true once the tween is over (ended on its end value, or its target destroyed).
        /// </summary>
        public bool Step(float deltaTime)
        {
            if (_target == null)
                return true;

            _elapsed += deltaTime;
            float progress = _duration > 0f ? Math.Min(_elapsed / _duration, 1f) : 1f;
            _apply(progress);
            return progress >= 1f;
        }
    }
}
