// Stand-in for Unity's built-in components that render, animate, sound and collide: they keep the state
// they are given so that a run can read it; Physics2D answers overlap queries over the enabled colliders.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        public int width, height;
        readonly bool alpha;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            alpha = format != TextureFormat.RGB24;
        }

        // The renderer stand-in draws nothing: the pixels read stay blank.
        public void ReadPixels(Rect source, int destX, int destY) { }

        public void Apply() { }

        /// <summary>
        /// Every pixel byte comes out zero, whatever was drawn, unlike Unity, which encodes the
        /// texture's pixels. ARGB32 is written with alpha, as RGBA32 is.
        /// </summary>
        public byte[] EncodeToPNG()
        {
            int channels = alpha ? 4 : 3;
            MemoryStream raw = new MemoryStream();
            using (ZLibStream zlib = new ZLibStream(raw, CompressionLevel.Fastest, true))
            {
                byte[] row = new byte[1 + width * channels];
                for (int y = 0; y < height; y++)
                    zlib.Write(row, 0, row.Length);
            }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            BigEndian(header, 0, (uint)width);
            BigEndian(header, 4, (uint)height);
            header[8] = 8;
            header[9] = (byte)(alpha ? 6 : 2);
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void BigEndian(byte[] buffer, int at, uint value)
        {
            for (int i = 0; i < 4; i++)
                buffer[at + i] = (byte)(value >> (24 - 8 * i));
        }

        static void Chunk(Stream png, string type, byte[] data)
        {
            byte[] head = new byte[8];
            BigEndian(head, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++)
                head[4 + i] = (byte)type[i];
            png.Write(head, 0, 8);
            png.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in head.Skip(4).Concat(data))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            byte[] tail = new byte[4];
            BigEndian(tail, 0, ~crc);
            png.Write(tail, 0, 4);
        }
    }

    public enum TextureFormat { RGB24, RGBA32, ARGB32 }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public Vector2 pivot;
        public float pixelsPerUnit;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit };
        }

        public Bounds bounds
        {
            get
            {
                Vector2 size = new Vector2(rect.width, rect.height) / pixelsPerUnit;
                Vector2 centre = (new Vector2(rect.width, rect.height) * 0.5f - pivot) / pixelsPerUnit;
                return new Bounds(centre, size);
            }
        }
    }

    public class Renderer : Behaviour
    {
        public int sortingOrder;
        public string sortingLayerName = "Default";

        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;

        // The sprite's rectangle placed by the transform, as an axis-aligned box.
        public override Bounds bounds
        {
            get
            {
                if (sprite == null)
                    return base.bounds;
                Bounds local = sprite.bounds;
                Vector3[] corners = {
                    transform.TransformPoint(local.min), transform.TransformPoint(local.max),
                    transform.TransformPoint(new Vector3(local.min.x, local.max.y)), transform.TransformPoint(new Vector3(local.max.x, local.min.y))
                };
                Vector3 min = new Vector3(corners.Min(c => c.x), corners.Min(c => c.y), transform.position.z);
                Vector3 max = new Vector3(corners.Max(c => c.x), corners.Max(c => c.y), transform.position.z);
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }
    }

    public class LineRenderer : Renderer
    {
        public int positionCount;

        public void SetVertexCount(int count) { positionCount = count; }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class TextAsset : Object
    {
        public string text;

        public TextAsset(string text) { this.text = text; }
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public float duration = 1f;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop, whatever duration says. In Unity a non-looping system
        /// stops by itself once it has played and its particles are gone.
        /// </summary>
        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }
    }

    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    // Keeps the triggers set (until reset) and the parameters; plays nothing.
    public class Animator : Behaviour
    {
        public AnimatorUpdateMode updateMode;
        public readonly List<string> triggers = new List<string>();
        public readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public void SetTrigger(string name)
        {
            if (!triggers.Contains(name))
                triggers.Add(name);
        }

        public void ResetTrigger(string name) { triggers.Remove(name); }

        public void SetFloat(string name, float value) { parameters[name] = value; }

        public float GetFloat(string name) { return parameters.TryGetValue(name, out float value) ? value : 0f; }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    // Plays nothing: a started clip prints a line and counts as playing for its length, in real time.
    public class AudioSource : Behaviour
    {
        static readonly List<AudioSource> playing = new List<AudioSource>();

        public AudioClip clip;
        public bool loop, mute, playOnAwake = true;
        public float volume = 1f;
        float delay, left;
        bool paused;

        public bool isPlaying { get { return playing.Contains(this) && !paused && delay <= 0f; } }

        public void Play() { PlayDelayed(0f); }

        public void PlayDelayed(float delay)
        {
            if (clip == null)
                return;
            this.delay = delay;
            left = clip.length;
            paused = false;
            if (!playing.Contains(this))
                playing.Add(this);
            if (delay <= 0f)
                Started();
        }

        void Started() { World.Print("[sound] " + clip.name + (mute ? " (muted)" : "")); }

        public void Stop() { playing.Remove(this); }

        public void Pause() { paused = true; }

        public void UnPause() { paused = false; }

        internal static void Tick()
        {
            foreach (AudioSource source in playing.ToList())
            {
                if (source.destroyed || source.paused)
                    continue;
                if (source.delay > 0f)
                {
                    source.delay -= Time.unscaledDeltaTime;
                    if (source.delay <= 0f)
                        source.Started();
                    continue;
                }
                source.left -= Time.unscaledDeltaTime;
                if (source.left <= 0f && !source.loop)
                    playing.Remove(source);
            }
            playing.RemoveAll(s => s.destroyed);
        }

        internal static void Reset() { playing.Clear(); }
    }

    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset;

        public abstract Bounds bounds { get; }

        public bool OverlapPoint(Vector2 point) { return bounds.Contains(new Vector3(point.x, point.y, bounds.center.z)); }
    }

    // A box of size around the object's position (plus offset), scaled by its world scale.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        /// <summary>
        /// Rotation is left aside: the offset is placed by the transform, but the size is only
        /// scaled, not turned. A rotated box is therefore tested as axis-aligned, unlike Unity's
        /// BoxCollider2D, which turns with its object.
        /// </summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return new Bounds(transform.TransformPoint(offset), new Vector3(size.x * Mathf.Abs(scale.x), size.y * Mathf.Abs(scale.y), 0f));
            }
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;

        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        static IEnumerable<Collider2D> Colliders(int layerMask)
        {
            return World.Objects().Where(go => go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0)
                .SelectMany(go => go.GetComponents<Collider2D>()).Where(c => c.enabled);
        }

        public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask = DefaultRaycastLayers)
        {
            return Colliders(layerMask).Where(c => c.OverlapPoint(point)).ToArray();
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            return Colliders(layerMask).Where(c =>
            {
                Bounds b = c.bounds;
                Vector2 nearest = new Vector2(Mathf.Clamp(point.x, b.min.x, b.max.x), Mathf.Clamp(point.y, b.min.y, b.max.y));
                return Vector2.Distance(nearest, point) <= radius;
            }).ToArray();
        }

        // The box swept along the direction (its angle left aside): what it meets on the way.
        public static RaycastHit2D[] BoxCastAll(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            Vector2 end = origin + direction.normalized * Mathf.Min(distance, 100000f);
            Vector2 min = new Vector2(Mathf.Min(origin.x, end.x), Mathf.Min(origin.y, end.y)) - size * 0.5f;
            Vector2 max = new Vector2(Mathf.Max(origin.x, end.x), Mathf.Max(origin.y, end.y)) + size * 0.5f;
            Bounds swept = new Bounds((min + max) * 0.5f, max - min);
            // Each hit's point is the collider's centre, not where the box first touches it. Hits
            // come in scene order rather than sorted by distance, as Unity returns them.
            return Colliders(layerMask).Where(c => Overlaps(swept, c.bounds))
                .Select(c => new RaycastHit2D { collider = c, point = c.bounds.center }).ToArray();
        }

        static bool Overlaps(Bounds a, Bounds b)
        {
            return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y;
        }
    }
}
