// Stand-in for the Unity engine: art, sound and animation parts. Nothing is drawn; a sound played prints its clip's name.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>Nothing is drawn, so the image is not decoded.</summary>
        public bool LoadImage(byte[] data)
        {
            return true;
        }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite();
        }
    }

    public class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name };
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1f;

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null && volume > 0f)
                Console.WriteLine("sound: " + clip.name);
        }
    }

    /// <summary>Triggers move the controller to the state of the same name.</summary>
    public class Animator : Behaviour
    {
        string _state = "";

        public void SetTrigger(string name)
        {
            _state = name;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(_state);
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string _name;

        internal AnimatorStateInfo(string name)
        {
            _name = name;
        }

        public bool IsName(string name) { return _name == name; }
    }

    public class AnimationEvent
    {
        public string functionName;
        public float time;
    }

    public class AnimationClip : Object
    {
        internal readonly List<AnimationEvent> _events = new List<AnimationEvent>();

        public void AddEvent(AnimationEvent evt)
        {
            _events.Add(evt);
        }
    }

    /// <summary>Plays its clip when enabled; each event of the clip calls its function on the object at its time.</summary>
    public class Animation : MonoBehaviour
    {
        public AnimationClip clip;

        void OnEnable()
        {
            if (clip != null)
            {
                foreach (AnimationEvent e in clip._events)
                    StartCoroutine(Fire(e));
            }
        }

        IEnumerator Fire(AnimationEvent e)
        {
            yield return new WaitForSeconds(e.time);
            gameObject.SendMessage(e.functionName);
        }
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
        }
    }

    public class CanvasGroup : Behaviour
    {
        public bool blocksRaycasts { get; set; } = true;
    }
}
