// Stand-in for Unity's camera, renderers, animator, audio, cursor, UnityEvent and URP's Volume and Channel
// Mixer: values are kept, and a line is printed where Unity would draw, play or set something.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// Any active camera counts here, unlike Unity, where Camera.main needs the MainCamera tag.
        /// </summary>
        public static Camera main => FindAnyObjectByType<Camera>();

        // A 1920 x 1080 screen, its centre on the camera, 100 pixels a world unit.
        public Vector3 ScreenToWorldPoint(Vector3 p) =>
            new(transform.position.x + (p.x - 960) / 100, transform.position.y + (p.y - 540) / 100, transform.position.z + p.z);
    }

    public class LineRenderer : Behaviour
    {
        /// <summary>
        /// Starts with no points here, unlike Unity, whose new LineRenderer has two.
        /// </summary>
        Vector3[] _positions = new Vector3[0];
        public bool useWorldSpace;
        public Color startColor, endColor;
        public int positionCount { get => _positions.Length; set => Array.Resize(ref _positions, value); }
        public void SetPosition(int index, Vector3 position) => _positions[index] = position;
        public Vector3 GetPosition(int index) => _positions[index];
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color;
    }

    public struct AnimatorStateInfo { }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        // The StateMachineBehaviours that each state holds.
        public readonly Dictionary<string, StateMachineBehaviour[]> behaviours = new();
        string _state = "";

        public void Play(string stateName)
        {
            foreach (var b in behaviours.GetValueOrDefault(_state, new StateMachineBehaviour[0])) b.OnStateExit(this, default, 0);
            _state = stateName;
            Engine.Print($"[anim] {name} {stateName}");
            foreach (var b in behaviours.GetValueOrDefault(_state, new StateMachineBehaviour[0])) b.OnStateEnter(this, default, 0);
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Engine.Print("[sound] " + clip.name);
    }

    public class Texture2D : Object { }
    public enum CursorMode { Auto }

    public static class Cursor
    {
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) => Engine.Print("[cursor] " + texture.name);
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        Action _calls;
        public void AddListener(Action call) => _calls += call;
        public void Invoke() => _calls?.Invoke();
    }
}

namespace UnityEngine.Rendering
{
    public class Volume : Behaviour
    {
        public VolumeProfile profile;
    }

    public class VolumeProfile : ScriptableObject
    {
        public List<VolumeComponent> components = new();

        public bool TryGet<T>(out T component) where T : VolumeComponent
        {
            component = components.OfType<T>().FirstOrDefault();
            return component != null;
        }
    }

    public class VolumeComponent : ScriptableObject
    {
        public bool active = true;
    }

    public class VolumeParameter
    {
        public bool overrideState;
    }
}

namespace UnityEngine.Rendering.Universal
{
    public class ChannelMixer : VolumeComponent
    {
        public VolumeParameter redOutRedIn = new(), greenOutGreenIn = new(), blueOutBlueIn = new();
    }
}
