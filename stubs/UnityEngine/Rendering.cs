// Stands in for Unity (UnityEngine): materials, renderers, particles, audio and the camera as plain data; nothing is
// drawn or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Material(string name) => this.name = name;
        public Material(Material source) : this(source.name) => colors = new Dictionary<string, Color>(source.colors);
        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.TryGetValue(name, out var value) ? value : default;
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        bool ownMaterial;

        /// <summary>The first use gives this renderer its own copy of the shared material.</summary>
        public Material material
        {
            get
            {
                if (!ownMaterial && sharedMaterial != null) (sharedMaterial, ownMaterial) = (new Material(sharedMaterial), true);
                return sharedMaterial;
            }
            set => sharedMaterial = value;
        }
    }

    public class MeshRenderer : Renderer { }

    public class TrailRenderer : Renderer
    {
        public Color startColor, endColor;
    }

    public class ParticleSystem : Component
    {
        public Color startColor;
        public Gradient gradient;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// A playing system stays playing, since there is no Stop and no duration, unlike Unity.
        /// </summary>
        public void Play() => isPlaying = true;
        public ColorOverLifetimeModule colorOverLifetime => new ColorOverLifetimeModule { system = this };

        public struct ColorOverLifetimeModule
        {
            internal ParticleSystem system;
            public Gradient color { get => system.gradient; set => system.gradient = value; }
        }
    }

    public class Gradient
    {
        public GradientColorKey[] colorKeys;
        public GradientAlphaKey[] alphaKeys;
        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys) => (this.colorKeys, this.alphaKeys) = (colorKeys, alphaKeys);
    }

    public record struct GradientColorKey(Color color, float time);
    public record struct GradientAlphaKey(float alpha, float time);

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop, mute;

        public void Play()
        {
            // Only unmuted plays are logged, and no playing state is kept, unlike Unity, where a
            // muted source still plays silently.
            if (!mute) Debug.Log("Sound: " + clip.name);
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>The camera on the active object tagged "MainCamera".</summary>
        public static Camera main => Engine.All<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera");

        /// <summary>A plain fixed projection: 100 pixels a unit around the point (360, 640) in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            // Only the offset from the camera counts; the camera's rotation plays no part.
            var d = position - transform.position;
            return new Vector3(d.x * 100 + 360, d.y * 100 + 640, d.z);
        }
    }
}
