// Stand-in for the Unity engine's player: the frame loop that a Unity player runs (Start, Update, Invoke, coroutines, Destroy),
// messages sent by name, scene reset, application pause and quit. The host and the tests drive it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        static readonly List<GameObject> _objects = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> _destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();

        internal static int FrameCount;

        internal static void Register(GameObject go)
        {
            _objects.Add(go);
        }

        internal static List<Component> AllComponents()
        {
            return _objects.SelectMany(g => g._components).ToList();
        }

        static List<MonoBehaviour> Behaviours()
        {
            return AllComponents().OfType<MonoBehaviour>().ToList();
        }

        // Calls a message by name, whatever its access, as Unity does; an exception is logged and the loop goes on.
        internal static void Send(Component c, string message, params object[] args)
        {
            if (c._destroyed)
                return;
            string key = c.GetType().FullName + "." + message + "/" + args.Length;
            if (!_methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = c.GetType(); t != null && method == null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                _methods[key] = method;
            }
            if (method == null)
                return;
            try
            {
                method.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
        }

        internal static void LogException(Exception e)
        {
            string at = (e.StackTrace ?? "").Split('\n')[0].Trim();
            Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message + " " + at);
        }

        internal static void ScheduleDestroy(Object obj, float due)
        {
            _destroys.Add(new KeyValuePair<Object, float>(obj, due));
        }

        /// <summary>Unloads every object, as a new scene load does, and starts the clock again.</summary>
        public static void Reset()
        {
            foreach (GameObject go in _objects.Where(g => g.transform._parent == null).ToList())
                DestroyNow(go);
            _objects.Clear();
            _destroys.Clear();
            FrameCount = 0;
            // A Unity scene load leaves Time.time and the frame count running; here the frame
            // count goes back to 0 and the clock restarts.
            Time.Restart();
            Input.EndFrame();
        }

        /// <summary>
        /// Only Start and Update are sent each frame; FixedUpdate and LateUpdate, which Unity
        /// calls, never run here.
        /// </summary>
        public static void RunFrame()
        {
            FrameCount++;
            // The clock advances by exactly one frame of the target rate, or 1/30 s when none is
            // set, rather than by the measured frame time as in Unity.
            Time.Advance(1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30));
            foreach (MonoBehaviour m in Behaviours())
            {
                if (!m._started && !m._destroyed && m._enabled && m.gameObject.activeInHierarchy)
                {
                    m._started = true;
                    Send(m, "Start");
                }
            }
            foreach (MonoBehaviour m in Behaviours())
            {
                if (m._started && m._enabled && m.gameObject.activeInHierarchy)
                    Send(m, "Update");
            }
            foreach (MonoBehaviour m in Behaviours())
                m.RunInvokes();
            foreach (MonoBehaviour m in Behaviours())
                m.RunCoroutines();
            Input.EndFrame();
            foreach (KeyValuePair<Object, float> d in _destroys.ToList())
            {
                if (d.Value <= Time.time)
                {
                    _destroys.Remove(d);
                    DestroyNow(d.Key);
                }
            }
        }

        /// <summary>Runs frames until the given seconds of real (unscaled) time have passed.</summary>
        public static void Run(float seconds)
        {
            for (float t = 0f; t < seconds - 0.0001f; t += 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30))
                RunFrame();
        }

        public static void SendToAll(string message, params object[] args)
        {
            foreach (Component c in AllComponents())
            {
                if (c is MonoBehaviour && c.gameObject.activeInHierarchy)
                    Send(c, message, args);
            }
        }

        /// <summary>The application goes to the background (true) or comes back (false); prefs are not written.</summary>
        public static void Pause(bool paused)
        {
            SendToAll("OnApplicationPause", paused);
        }

        /// <summary>The application quits: OnApplicationQuit, prefs written, every object unloaded.</summary>
        public static void Quit()
        {
            SendToAll("OnApplicationQuit");
            PlayerPrefs.Save();
            Reset();
        }

        public static void PressKey(KeyCode key)
        {
            Input.Press(key);
        }

        static void DestroyNow(Object obj)
        {
            if (obj._destroyed)
                return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                    go.OnDeactivated();
                go.transform.Detach();
                MarkDestroyed(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is Behaviour b && b._enabled && c.gameObject.activeInHierarchy)
                    Send(c, "OnDisable");
                if (c._awoken)
                    Send(c, "OnDestroy");
                c._destroyed = true;
                c.gameObject._components.Remove(c);
            }
            else
            {
                obj._destroyed = true;
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (Component c in go._components.ToList())
            {
                if (c._awoken)
                    Send(c, "OnDestroy");
                c._destroyed = true;
            }
            go._destroyed = true;
            _objects.Remove(go);
            foreach (Transform child in go.transform._children.ToList())
                MarkDestroyed(child.gameObject);
        }
    }
}
