// Stand-in for Unity's built-in components that the game's scripts use: audio, animation, physics
// shapes, particles, cameras and immediate-mode GUI. They keep state; nothing is rendered,
// animated or simulated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
        public static AudioClip Create(string name, float length) { return new AudioClip { name = name, length = length }; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float volumeValue = 1f;
        public float volume { get { return volumeValue; } set { volumeValue = Mathf.Clamp01(value); } }
        public bool loop;
        public bool ignoreListenerVolume, bypassReverbZones, bypassListenerEffects, bypassEffects;
        [NonSerialized] public bool isPlaying;
        [NonSerialized] public int oneShots;
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        /// <summary>
        /// Only counts calls and ignores the clip and volume; Unity plays the clip.
        /// </summary>
        public void PlayOneShot(AudioClip c) { oneShots++; }
        public void PlayOneShot(AudioClip c, float volumeScale) { PlayOneShot(c); }

        public static readonly List<AudioClip> clipsPlayedAtPoint = new List<AudioClip>();
        /// <summary>
        /// Only records the clip; Unity plays it from a temporary object at the position.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) { clipsPlayedAtPoint.Add(c); }
    }

    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime { get; internal set; }
        /// <summary>
        /// Fixed at 1 in this stub. normalizedTime is plain seconds since Play and does not apply
        /// speed. In Unity both values come from the state's clip.
        /// </summary>
        public float length { get { return 1f; } }
        public bool IsName(string name) { return state == name; }
    }

    public class Animator : Behaviour
    {
        [NonSerialized] public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        [NonSerialized] public string currentState = "";
        [NonSerialized] float stateStart;
        public AnimatorUpdateMode updateMode;
        public float speed = 1f;

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) ? (int)v : 0; }
        /// <summary>
        /// This stub never consumes the trigger, unlike Unity, which resets a trigger once a
        /// transition uses it.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = true; }
        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer, float normalizedTime)
        {
            currentState = stateName;
            stateStart = (updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledTime : Time.time) - normalizedTime;
        }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            float now = updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledTime : Time.time;
            return new AnimatorStateInfo { state = currentState, normalizedTime = now - stateStart };
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }
    public class BoxCollider : Collider { }
    public class CapsuleCollider : Collider { }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
    public class Rigidbody : Component
    {
        public bool isKinematic;
        [NonSerialized] public Vector3 lastForce;
        /// <summary>
        /// Both overloads only record the force; Unity applies it in the physics step.
        /// </summary>
        public void AddForce(Vector3 force) { lastForce = force; }
        public void AddForce(Vector3 force, ForceMode mode) { lastForce = force; }
    }

    public class Collision
    {
        public Collider collider;
        public Rigidbody rigidbody { get { return collider.GetComponent<Rigidbody>(); } }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public Collision(Collider collider) { this.collider = collider; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>
        /// Always reports no hit; Unity tests the segment against the colliders in the scene.
        /// </summary>
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            hitInfo = default(RaycastHit);
            return false;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }
    public class MeshRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        public float startSize = 1f;
    }

    public class Camera : Behaviour
    {
        public float[] layerCullDistances = new float[32];
        public static Camera main
        {
            get
            {
                return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>())
                    .FirstOrDefault(c => c != null && c.enabled);
            }
        }
    }


    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public class GUIStyleState { public Color textColor; }
    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public TextAnchor alignment;
        public int fontSize;
    }

    /// <summary>Immediate-mode GUI: draws nothing; a slider keeps its value unless the host moves it.</summary>
    public static class GUI
    {
        /// <summary>Set by the host: the value the next slider drawn is moved to.</summary>
        public static float? movedSlider;
        public static readonly List<string> labels = new List<string>();
        public static void Label(Rect position, string text, GUIStyle style) { labels.Add(text); }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { }
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            float moved = movedSlider ?? value;
            movedSlider = null;
            return Mathf.Clamp(moved, leftValue, rightValue);
        }
    }
}
