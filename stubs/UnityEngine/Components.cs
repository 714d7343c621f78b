// Stand-in for the Unity engine (UnityEngine): assets and the built-in components the scripts name. Nothing is drawn or simulated.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        internal int width;
        internal int height;
    }

    public class Sprite : Object
    {
        internal Texture texture;
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class AudioClip : Object { }

    public class Material : Object
    {
        Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Color color = Color.white;

        public void SetTexture(string name, Texture value) { textures[name] = value; }

        public Texture GetTexture(string name)
        {
            Texture value;
            return textures.TryGetValue(name, out value) ? value : null;
        }
    }

    public class Renderer : Behaviour
    {
        Material ownMaterial;

        /// <summary>This renderer's own material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (ownMaterial == null) ownMaterial = new Material();
                return ownMaterial;
            }
        }
    }

    public class SkinnedMeshRenderer : Renderer { }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class Projector : Behaviour { }

    public class Camera : Behaviour { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;

        /// <summary>There is no sound device: playing only marks it so.</summary>
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collider : Component { }
}
