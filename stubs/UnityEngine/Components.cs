// Stand-in for the Unity engine (UnityEngine.dll): the built-in components and assets the scripts
// use. Nothing is rendered or heard: renderers, animators and audio sources keep their values, and
// what is played is printed.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        /// <summary>
        /// rect and pivot are ignored here. In Unity they pick the part of the texture shown and
        /// the sprite's origin.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, name = texture.name };
    }

    public class Material : Object
    {
        internal Material() { }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
    }

    /// <summary>Its bounds are those of a unit cube scaled by the object's transform.</summary>
    public class Renderer : Component
    {
        Material shared;
        public bool enabled { get; set; } = true;
        public Material material { get => shared ?? (shared = new Material { name = name }); set => shared = value; }

        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z)));
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Camera : Behaviour { }

    public class TextMesh : Component
    {
        public string text { get; set; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly List<string> triggers = new List<string>();
        public float speed { get; set; } = 1f;

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;

        /// <summary>
        /// Triggers only pile up in the list and are never consumed. In Unity a trigger resets once
        /// a transition uses it.
        /// </summary>
        public void SetTrigger(string name)
        {
            triggers.Add(name);
            Debug.Log("[animator] " + gameObject.name + " trigger " + name);
        }

        public override string ToString() =>
            "speed " + speed + string.Concat(bools.Select(b => ", " + b.Key + "=" + b.Value)) + ", triggers [" + string.Join(", ", triggers) + "]";
    }

    public class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop, since clips have no length here. In Unity it turns
        /// false when a non-looping clip ends.
        /// </summary>
        public void Play()
        {
            isPlaying = clip != null;
            if (isPlaying) Debug.Log("[audio] " + gameObject.name + " plays " + clip.name);
        }

        public void Stop()
        {
            isPlaying = false;
            Debug.Log("[audio] " + gameObject.name + " stops");
        }

        public void PlayOneShot(AudioClip shot)
        {
            if (shot != null) Debug.Log("[audio] " + gameObject.name + " plays once " + shot.name + " at volume " + volume);
        }
    }
}
