// Stand-in for the Unity engine: Component, Behaviour, Transform and RectTransform.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _gameObject;
        internal bool _awoken;

        public GameObject gameObject { get { return _gameObject; } }

        public Transform transform { get { return _gameObject.transform; } }

        public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }

        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }

        public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }

        public T GetComponentInParent<T>() { return _gameObject.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (value == _enabled)
                    return;
                _enabled = value;
                if (_gameObject != null && _gameObject.activeInHierarchy)
                {
                    if (!_awoken)
                    {
                        _awoken = true;
                        PlayerLoop.Send(this, "Awake");
                    }
                    PlayerLoop.Send(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class Transform : Component
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();

        /// <summary>
        /// Position and localPosition are stored apart and never update each other or follow the
        /// parent; in Unity each is derived from the other through the parents.
        /// </summary>
        public Vector3 position { get; set; }
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get { return _parent; } }

        public int childCount { get { return _children.Count; } }

        public Transform GetChild(int index) { return _children[index]; }

        /// <summary>
        /// A root gives 0 here and SetSiblingIndex does nothing on it, whereas Unity orders root
        /// objects within the scene.
        /// </summary>
        public int GetSiblingIndex() { return _parent == null ? 0 : _parent._children.IndexOf(this); }

        public void SetSiblingIndex(int index)
        {
            if (_parent == null)
                return;
            List<Transform> siblings = _parent._children;
            siblings.Remove(this);
            siblings.Insert(Mathf.Clamp(index, 0, siblings.Count), this);
        }

        public void SetParent(Transform newParent)
        {
            GameObject go = gameObject;
            bool was = go.activeInHierarchy;
            Detach();
            if (newParent != null)
                AttachTo(newParent);
            if (was != go.activeInHierarchy)
            {
                if (was)
                    go.OnDeactivated();
                else
                    go.OnActivated();
            }
        }

        internal void AttachTo(Transform newParent)
        {
            _parent = newParent;
            newParent._children.Add(this);
        }

        internal void Detach()
        {
            if (_parent != null)
                _parent._children.Remove(this);
            _parent = null;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
    }
}
