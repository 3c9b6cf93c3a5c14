// Stand-in for the engine's art, sound and drawing types (Sprite, Texture2D, AudioClip, AudioSource, Camera, SpriteRenderer, GUI ...): they keep their values; nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum FilterMode { Point = 0, Bilinear = 1 }

    public class Texture : Object
    {
        [SerializeField] int texWidth, texHeight;
        [SerializeField] FilterMode texFilterMode = FilterMode.Bilinear;

        public FilterMode filterMode { get { return texFilterMode; } set { texFilterMode = value; } }

        public virtual int width { get { return texWidth; } set { texWidth = value; } }

        public virtual int height { get { return texHeight; } set { texHeight = value; } }
    }

    public enum TextureFormat { RGBA32 = 4, ARGB32 = 5 }

    // Pixels are kept in memory; Apply has no GPU copy to update.
    public class Texture2D : Texture
    {
        readonly Color[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        /// <summary>
        /// The format and mipChain arguments are ignored in this stub, while Unity's Texture2D
        /// keeps the format and builds mip levels when mipChain is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color;
        }

        public void Apply() { }
    }

    public enum RenderTextureFormat { ARGB32 = 0 }

    public class RenderTexture : Texture
    {
        static readonly List<RenderTexture> pool = new List<RenderTexture>();

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
            this.format = format;
        }

        public int depth { get; private set; }

        public RenderTextureFormat format { get; private set; }

        public bool generateMips { get; set; } = true;

        // Reuses a released texture of the same description.
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
        {
            RenderTexture rt = pool.Find(t => t.width == width && t.height == height && t.depth == depthBuffer && t.format == format);
            if (rt == null) return new RenderTexture(width, height, depthBuffer, format);
            pool.Remove(rt);
            return rt;
        }

        public static void ReleaseTemporary(RenderTexture temp)
        {
            if (temp != null && !pool.Contains(temp)) pool.Add(temp);
        }
    }

    // No GPU: a copy between render textures has nothing to copy.
    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) { }
    }

    // A placeholder sprite covers a blank 16x16 texture.
    public class Sprite : Object
    {
        [SerializeField] Texture2D spriteTexture;
        [SerializeField] Rect spriteRect;

        public Sprite() : this(new Texture2D(16, 16), new Rect(0f, 0f, 16f, 16f)) { }

        Sprite(Texture2D texture, Rect rect)
        {
            spriteTexture = texture;
            spriteRect = rect;
        }

        public Rect rect { get { return spriteRect; } }
    }

    // A placeholder clip: no samples.
    public class AudioClip : Object
    {
    }

    public class Font : Object
    {
    }

    public class Material : Object
    {
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip audioClip;
        [SerializeField] float audioVolume = 1f;
        [SerializeField] bool audioLoop;
        [SerializeField] bool audioPlayOnAwake = true;
        bool playing;

        public AudioClip clip { get { return audioClip; } set { audioClip = value; } }

        public float volume { get { return audioVolume; } set { audioVolume = Mathf.Clamp01(value); } }

        public bool loop { get { return audioLoop; } set { audioLoop = value; } }

        public bool playOnAwake { get { return audioPlayOnAwake; } set { audioPlayOnAwake = value; } }

        // True from Play until Stop.
        public bool isPlaying { get { return playing; } }

        /// <summary>
        /// A null clip leaves isPlaying false. In Unity isPlaying also turns false once a
        /// non-looping clip has finished, which this stub never does, so only Stop clears it here.
        /// </summary>
        public void Play() { playing = clip != null; }

        public void Stop() { playing = false; }

        // One-shots layer over the source without changing what it plays.
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Renderer : Component
    {
        [SerializeField] int order;
        [SerializeField] string layerName = "Default";

        public string sortingLayerName { get { return layerName; } set { layerName = value; } }

        public int sortingOrder { get { return order; } set { order = value; } }
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] Sprite rendererSprite;
        [SerializeField] Color rendererColor = Color.white;
        [SerializeField] bool rendererFlipX;

        public Sprite sprite { get { return rendererSprite; } set { rendererSprite = value; } }

        public Color color { get { return rendererColor; } set { rendererColor = value; } }

        public bool flipX { get { return rendererFlipX; } set { rendererFlipX = value; } }
    }

    public class Camera : Behaviour
    {
        [SerializeField] float cameraOrthographicSize = 5f;
        [SerializeField] RenderTexture cameraTargetTexture;

        // Null renders to the screen.
        public RenderTexture targetTexture { get { return cameraTargetTexture; } set { cameraTargetTexture = value; } }

        // The enabled camera tagged MainCamera, else the first enabled camera.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Camera c in FindObjectsOfType<Camera>())
                {
                    if (!c.enabled) continue;
                    if (c.CompareTag("MainCamera")) return c;
                    if (first == null) first = c;
                }
                // If no enabled camera carries the MainCamera tag, this stub returns the first
                // enabled camera, whereas Unity's Camera.main gives null.
                return first;
            }
        }

        public float orthographicSize { get { return cameraOrthographicSize; } set { cameraOrthographicSize = value; } }
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        [SerializeField] Vector3 boxSize = Vector3.one;

        public Vector3 size { get { return boxSize; } set { boxSize = value; } }
    }

    public enum TextAnchor { UpperLeft }

    public class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
    }

    public class GUIStyle
    {
        public TextAnchor alignment { get; set; }

        public int fontSize { get; set; }

        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    // Immediate-mode GUI: the state is kept, nothing is drawn.
    public static class GUI
    {
        public static Color color { get; set; } = Color.white;

        public static int depth { get; set; }

        public static void DrawTexture(Rect position, Texture image) { }

        public static void Label(Rect position, string text, GUIStyle style) { }
    }

    [Serializable]
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
    }

    // Hermite curve through its keys, clamped before the first and after the last.
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys = new Keyframe[0];

        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            Keyframe last = keys[keys.Length - 1];
            if (time >= last.time) return last.value;
            int i = 1;
            while (keys[i].time < time) i++;
            Keyframe a = keys[i - 1], b = keys[i];
            float dt = b.time - a.time;
            float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
            return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * dt * a.outTangent
                 + (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * dt * b.inTangent;
        }
    }
}
