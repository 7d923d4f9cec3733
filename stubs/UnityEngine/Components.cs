// Stand-in for Unity's rendering, audio and animation components: plain state holders, with no
// renderer, mixer or animation system behind them.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
        public Material() { }
        public Material(Material source) { color = source.color; name = source.name; }
    }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        bool enabledFlag = true;
        Material shared, instance;
        public bool enabled { get => enabledFlag; set => enabledFlag = value; }
        /// <summary>
        /// isVisible is always true here; in Unity it is true only while some camera can see the
        /// renderer.
        /// </summary>
        public bool isVisible => true;
        public Material sharedMaterial { get => shared; set { shared = value; instance = null; } }

        /// <summary>The renderer's own instance of its material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (instance == null) instance = shared == null ? new Material() : new Material(shared) { name = shared.name + " (Instance)" };
                shared = instance;
                return instance;
            }
            set { shared = instance = value; }
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { public Sprite sprite; }

    public class LineRenderer : Renderer
    {
        readonly Dictionary<int, Vector3> points = new Dictionary<int, Vector3>();
        public void SetPosition(int index, Vector3 position) => points[index] = position;
    }

    public class TextMesh : Component { public string text; }

    public class GUITexture : Behaviour { public Rect pixelInset; }

    public class ParticleSystem : Component { }

    public class Canvas : Behaviour { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Play and PlayOneShot only set isPlaying, which then stays true until Stop. In Unity it
        /// turns false when the clip finishes.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip shot) => isPlaying = true;
    }

    public class Animation : Behaviour { }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
        public void Play(string stateName) { }
    }
}
