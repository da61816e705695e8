// Stand-in for Unity's state-only components and UI (UnityEngine, UnityEngine.UI): they keep their
// state and nothing more: no sound output, no animation playback, no physics engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, isPlaying;
        /// <summary>
        /// isPlaying stays true for good here, since nothing ends playback; in Unity it turns false
        /// when a clip that does not loop finishes.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        /// <summary>Host side: the state machine behaviours the animator's controller holds.</summary>
        public readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();

        public bool GetBool(string name) => bools.TryGetValue(name, out var b) && b;
        public void SetBool(string name, bool value) => bools[name] = value;
        public T GetBehaviour<T>() where T : StateMachineBehaviour => behaviours.OfType<T>().FirstOrDefault();
    }

    public class Animation : Behaviour
    {
        internal string playing;
        /// <summary>
        /// The name is kept until the next Play, so IsPlaying stays true; Unity's Animation stops
        /// reporting a clip once it has finished.
        /// </summary>
        public void Play(string animation) => playing = animation;
        public bool IsPlaying(string name) => playing == name;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
    }

    public class Collider : Component { }

    public static class Physics
    {
        /// <summary>Hits an active object with a Collider lying within half a unit of the segment.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            var d = direction.normalized;
            return Engine.objects.Any(o => o.activeInHierarchy && o.GetComponent<Collider>() != null &&
                (o.transform.position - (origin + d * Math.Min(maxDistance, Math.Max(0, Vector3.Dot(o.transform.position - origin, d))))).magnitude <= 0.5f);
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            var s = new T();
            Engine.Call(s, "Awake");
            return s;
        }
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public struct AnimatorStateInfo { }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class HideInInspector : Attribute { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
