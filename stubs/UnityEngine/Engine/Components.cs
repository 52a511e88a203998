// Stand-in for Unity's built-in components (Animator, Animation, ParticleSystem, renderers, TextMesh, Canvas, Camera,
// colliders): they keep their state and draw, animate or collide nothing; clips are blank (length 0).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string state;
        /// <summary>
        /// Only the bare state name matches here; Unity's IsName also matches the layer-qualified
        /// path, such as "Base Layer.open".
        /// </summary>
        public bool IsName(string name) => state == name;
    }

    public sealed class Animator : Behaviour
    {
        string state = "";
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed { get; set; } = 1;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; } = new RuntimeAnimatorController();
        // the clips' events the host wires (prefabs.txt): a clip that starts when a state plays ("open") or a parameter takes a value ("aniType=1")
        readonly List<(string start, System.Action call)> clipEvents = new List<(string, System.Action)>();
        public void AddClipEvent(string start, System.Action call) => clipEvents.Add((start, call));
        /// <summary>
        /// The wired calls run at once, inside the Play, CrossFade or Set call; Unity fires a
        /// clip's events later, as the clip plays.
        /// </summary>
        void Started(string start) { foreach (var e in clipEvents.ToArray()) if (e.start == start) e.call(); }
        public void Play(string stateName) => Started(state = stateName);
        public void Play(string stateName, int layer) => Started(state = stateName);
        public void Play(string stateName, int layer, float normalizedTime) => Started(state = stateName);
        public void CrossFade(string stateName, float transitionDuration) => Started(state = stateName);
        public void CrossFade(string stateName, float transitionDuration, int layer) => Started(state = stateName);
        public void SetInteger(string name, int value) { parameters[name] = value; Started(name + "=" + value); }
        public void SetBool(string name, bool value) { parameters[name] = value; Started(name + "=" + (value ? "true" : "false")); }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };
    }

    public sealed class AnimationState
    {
        internal AnimationClip clip;
        public float length => clip.length;
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        string current;
        float endTime;
        /// <summary>
        /// An unknown name makes and keeps a blank clip here; Unity's GetClip gives null.
        /// </summary>
        public AnimationClip GetClip(string name) => clips.TryGetValue(name, out var c) ? c : clips[name] = new AnimationClip { name = name };
        public AnimationState this[string name] => new AnimationState { clip = GetClip(name) };
        public bool isPlaying => current != null && Time.time < endTime;
        public bool Play() => current != null && Play(current);
        public bool Play(string animation) { current = animation; endTime = Time.time + GetClip(animation).length; return true; }
        /// <summary>
        /// A clip asked for while another plays is dropped here; Unity queues it and plays it when
        /// the current one ends.
        /// </summary>
        public AnimationState PlayQueued(string animation) { if (!isPlaying) Play(animation); return this[animation]; }
        public void Stop() => endTime = Time.time;
        public IEnumerator GetEnumerator() { foreach (var c in clips.Values) yield return new AnimationState { clip = c }; }
    }

    public enum ParticleSystemStopAction { None = 0, Disable = 1, Destroy = 2, Callback = 3 }

    public sealed class ParticleSystem : Component
    {
        internal bool playing;
        internal ParticleSystemStopAction stopAction;
        internal float rate = 10;
        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);
        public void Play() => playing = true;
        public void Pause() => playing = false;

        public struct MinMaxCurve
        {
            internal float constant;
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve { constant = constant };
        }
        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public ParticleSystemStopAction stopAction { get => ps.stopAction; set => ps.stopAction = value; }
        }
        public struct EmissionModule
        {
            readonly ParticleSystem ps;
            internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
            public MinMaxCurve rateOverTime { get => ps.rate; set => ps.rate = value.constant; }
        }
    }

    public class Renderer : Component
    {
        Material mat;
        /// <summary>
        /// The instance is named after the renderer's object here; Unity copies the shared material
        /// and names the copy after that material.
        /// </summary>
        public Material material { get => mat ?? (mat = new Material { name = name + " (Instance)" }); set => mat = value; }
        public Material[] sharedMaterials => new[] { material };
        public Material[] materials => new[] { material };
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        public int sortingOrder { get; set; }
    }

    public sealed class SpriteRenderer : Renderer, IDumpable
    {
        public Sprite sprite { get; set; }
        public string Dump() => sprite ? "sprite=" + sprite.name : null;
    }

    public sealed class MeshRenderer : Renderer { }
    public sealed class MeshFilter : Component { }
    public sealed class BoxCollider2D : Behaviour { }

    public sealed class TextMesh : Component, IDumpable
    {
        public string text { get; set; } = "";
        public string Dump() => "\"" + text + "\"";
    }

    public sealed class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public bool overrideSorting { get; set; }
        public int sortingOrder { get; set; }
    }

    /// <summary>An orthographic camera; screen and world map linearly (the screen's height spans 2 * orthographicSize).</summary>
    public sealed class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5;
        public static Camera main
        {
            get
            {
                var go = GameObject.FindGameObjectWithTag("MainCamera");
                return go ? go.GetComponent<Camera>() : null;
            }
        }
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float k = 2 * orthographicSize / Screen.height;
            var p = transform.position;
            return new Vector3(p.x + (position.x - Screen.width / 2f) * k, p.y + (position.y - Screen.height / 2f) * k, position.z + p.z);
        }
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 world = cam ? cam.ScreenToWorldPoint(screenPoint) : (Vector3)screenPoint;
            localPoint = rect.InverseTransformPoint(world);
            // Always true here; Unity gives false when the screen ray misses the rectangle's
            // plane.
            return true;
        }
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        { { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }, { "Effect", 8 }, { "Perspective", 9 } };
        public static int NameToLayer(string layerName) => layers.TryGetValue(layerName, out var l) ? l : -1;
    }
}
