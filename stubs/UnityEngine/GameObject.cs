// Stand-in for the Unity engine: GameObject, with its components, activity and the messages that activation sends.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, while Unity gives a plain Transform to
            // objects outside the UI.
            Attach(new RectTransform());
            PlayerLoop.Register(this);
        }

        public Transform transform { get { return (Transform)_components[0]; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy
        {
            get { return _activeSelf && (transform._parent == null || transform._parent.gameObject.activeInHierarchy); }
        }

        internal void Attach(Component c)
        {
            c._gameObject = this;
            _components.Add(c);
        }

        public void SetActive(bool value)
        {
            if (value == _activeSelf)
                return;
            bool was = activeInHierarchy;
            _activeSelf = value;
            if (was != activeInHierarchy)
            {
                if (was)
                    OnDeactivated();
                else
                    OnActivated();
            }
        }

        // Awake on first activation, then OnEnable, for each active object of the subtree in order.
        internal void OnActivated()
        {
            foreach (Component c in _components.ToList())
            {
                if (!c._awoken)
                {
                    c._awoken = true;
                    PlayerLoop.Send(c, "Awake");
                }
                if (c is Behaviour b && b._enabled)
                    PlayerLoop.Send(c, "OnEnable");
            }
            foreach (Transform child in transform._children.ToList())
            {
                if (child.gameObject._activeSelf)
                    child.gameObject.OnActivated();
            }
        }

        internal void OnDeactivated()
        {
            foreach (Component c in _components.ToList())
            {
                if (c is MonoBehaviour m)
                    m.StopAllCoroutines();
                if (c is Behaviour b && b._enabled)
                    PlayerLoop.Send(c, "OnDisable");
            }
            foreach (Transform child in transform._children.ToList())
            {
                if (child.gameObject._activeSelf)
                    child.gameObject.OnDeactivated();
            }
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            Attach(c);
            if (activeInHierarchy)
            {
                c._awoken = true;
                PlayerLoop.Send(c, "Awake");
                if (c is Behaviour b && b._enabled)
                    PlayerLoop.Send(c, "OnEnable");
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return _components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy)
                return default(T);
            T found = GetComponent<T>();
            if (found != null)
                return found;
            foreach (Transform child in transform._children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        /// <summary>
        /// Inactive objects are searched too, while Unity by default returns components only from
        /// active game objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t._parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        /// <summary>
        /// A message that no component has is silently skipped here; Unity's default SendMessage
        /// logs an error when a message has no receiver.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (Component c in _components.ToList())
                PlayerLoop.Send(c, methodName);
        }
    }
}
