// Stand-in for DOTween (DG.Tweening): the hidden object whose Update advances every tween frame by frame.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class TweenRunner : MonoBehaviour
    {
        private static TweenRunner _instance;

        private readonly List<Tween> _tweens = new List<Tween>();

        public static void Add(Tween tween)
        {
            // A new scene destroyed the old runner: make another.
            if (_instance == null)
                _instance = new GameObject("[DOTween]").AddComponent<TweenRunner>();

            _instance._tweens.Add(tween);
        }

        void Update()
        {
            // In start order, so a later tween of the same value has the last word.
            _tweens.RemoveAll(tween => tween.Step(Time.deltaTime));
        }
    }
}
