// Stand-in for the Unity engine: MonoBehaviour with Invoke, InvokeRepeating and coroutines on simulated frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool _started;
        internal readonly List<PendingInvoke> _invokes = new List<PendingInvoke>();
        internal readonly List<Coroutine> _coroutines = new List<Coroutine>();

        internal class PendingInvoke
        {
            public string Method;
            public float Due;
            public float Rate;
        }

        public void Invoke(string methodName, float time)
        {
            _invokes.Add(new PendingInvoke { Method = methodName, Due = Time.time + time, Rate = -1f });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            _invokes.Add(new PendingInvoke { Method = methodName, Due = Time.time + time, Rate = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            _invokes.RemoveAll(i => i.Method == methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(routine);
            if (!gameObject.activeInHierarchy)
            {
                // Unity logs this as an error; here it goes to Debug.Log with an error prefix.
                Debug.Log("error: Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return c;
            }
            _coroutines.Add(c);
            c.Step(this);
            return c;
        }

        public void StopAllCoroutines()
        {
            _coroutines.Clear();
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        internal void RunInvokes()
        {
            foreach (PendingInvoke i in _invokes.ToList())
            {
                if (_destroyed || i.Due > Time.time || !_invokes.Contains(i))
                    continue;
                if (i.Rate > 0f)
                    i.Due += i.Rate;
                else
                    _invokes.Remove(i);
                PlayerLoop.Send(this, i.Method);
            }
        }

        internal void RunCoroutines()
        {
            foreach (Coroutine c in _coroutines.ToList())
            {
                if (!_destroyed && _coroutines.Contains(c) && c.Ready())
                    c.Step(this);
            }
            _coroutines.RemoveAll(c => c.Done);
        }
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly IEnumerator _routine;
        int _resumeFrame;
        float _resumeTime;
        internal bool Done;

        internal Coroutine(IEnumerator routine)
        {
            _routine = routine;
        }

        internal bool Ready()
        {
            return PlayerLoop.FrameCount >= _resumeFrame && Time.time >= _resumeTime;
        }

        // Runs the routine to its next yield; every yield waits at least until the next frame.
        internal void Step(MonoBehaviour owner)
        {
            try
            {
                if (!_routine.MoveNext())
                {
                    Done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                Done = true;
                PlayerLoop.LogException(e);
                return;
            }
            _resumeFrame = PlayerLoop.FrameCount + 1;
            // Only WaitForSeconds sets a delay; any other yielded value, a Coroutine included,
            // waits one frame here, whereas Unity waits for a yielded coroutine to finish.
            _resumeTime = _routine.Current is WaitForSeconds w ? Time.time + w.Seconds : 0f;
        }
    }
}
