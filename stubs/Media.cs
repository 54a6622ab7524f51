// Stand-in for the Unity engine's audio, graphics, terrain and physics (UnityEngine): audio state,
// clips, textures with a real PNG, sprites and their world bounds, alphamaps, cameras, colliders as
// spheres and a rigidbody that turns. Only the members the game and the example call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageWriteSharp;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>
        /// Only the name and length are kept. There are no samples, and channels and stream are
        /// ignored, unlike Unity's clip, which reports them.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    // Playing state only: a clip that does not loop ends after its length.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute, playOnAwake = true;
        public float volume = 1, pitch = 1;
        bool playing;
        float startedAt;

        /// <summary>
        /// Pitch is ignored, so a clip at pitch 1.5 still plays for its full length; in Unity a
        /// higher pitch ends it sooner.
        /// </summary>
        public bool isPlaying => playing && clip != null && (loop || Time.time - startedAt < clip.length);

        public void Play()
        {
            playing = true;
            startedAt = Time.time;
        }

        public void Stop() => playing = false;
    }

    public class Texture2D : Object
    {
        readonly Color[] pixels;
        public int width { get; }
        public int height { get; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var block = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                Array.Copy(pixels, (y + j) * width + x, block, j * blockWidth, blockWidth);
            return block;
        }

        public void SetPixels(Color[] colors) => Array.Copy(colors, pixels, pixels.Length);
        /// <summary>
        /// Does nothing here; Unity uploads the pixels to the graphics card.
        /// </summary>
        public void Apply() { }

        // Unity keeps the bottom row first; a PNG starts from the top.
        public byte[] EncodeToPNG()
        {
            byte[] rgba = Enumerable.Range(0, height).Reverse()
                .SelectMany(y => GetPixels(0, y, width, 1))
                .SelectMany(c => { Color32 b = c; return new[] { b.r, b.g, b.b, b.a }; }).ToArray();
            var png = new MemoryStream();
            new ImageWriter().WritePng(rgba, width, height, ColorComponents.RedGreenBlueAlpha, png);
            return png.ToArray();
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect => rect;

        /// <summary>
        /// The pivot is ignored, unlike in Unity, where it places the sprite on its object; bounds
        /// below always centre the box on the object's position.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect };
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;

        // World box of the sprite at 100 pixels a unit, turned and scaled with its object.
        public Bounds bounds
        {
            get
            {
                if (sprite == null) return new Bounds(transform.position, Vector3.zero);
                Vector3 x = transform.rotation * new Vector3(sprite.rect.width / 200 * transform.localScale.x, 0, 0);
                Vector3 y = transform.rotation * new Vector3(0, sprite.rect.height / 200 * transform.localScale.y, 0);
                return new Bounds(transform.position, new Vector3(Math.Abs(x.x) + Math.Abs(y.x), Math.Abs(x.y) + Math.Abs(y.y), Math.Abs(x.z) + Math.Abs(y.z)) * 2);
            }
        }
    }

    public class TerrainData : Object
    {
        float[,,] alphamaps;
        /// <summary>
        /// Arrays here are indexed [x, y, layer] with width first; Unity's alphamaps are [y, x,
        /// layer].
        /// </summary>
        public int alphamapWidth => alphamaps.GetLength(0);
        public int alphamapHeight => alphamaps.GetLength(1);
        public int alphamapLayers => alphamaps.GetLength(2);

        // Stand-in for a terrain asset's paint layers.
        public TerrainData(int width, int height, int layers) { alphamaps = new float[width, height, layers]; }

        public float[,,] GetAlphamaps(int x, int y, int width, int height)
        {
            var map = new float[width, height, alphamapLayers];
            for (int i = 0; i < width; i++)
                for (int j = 0; j < height; j++)
                    for (int l = 0; l < alphamapLayers; l++)
                        map[i, j, l] = alphamaps[x + i, y + j, l];
            return map;
        }

        public void SetAlphamaps(int x, int y, float[,,] map)
        {
            for (int i = 0; i < map.GetLength(0); i++)
                for (int j = 0; j < map.GetLength(1); j++)
                    for (int l = 0; l < alphamapLayers; l++)
                        alphamaps[x + i, y + j, l] = map[i, j, l];
        }
    }

    public class Camera : Behaviour { }

    // A sphere around its object's position.
    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public enum ForceMode { Acceleration }

    public class Rigidbody : Component
    {
        public Vector3 angularVelocity;
        public float angularDrag = 0.05f, maxAngularVelocity = 7;

        public void AddTorque(Vector3 torque, ForceMode mode) => angularVelocity += torque * Time.fixedDeltaTime;

        internal void Turn()
        {
            if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
            angularVelocity = angularVelocity * Math.Max(0, 1 - Time.fixedDeltaTime * angularDrag);
            float radians = angularVelocity.magnitude * Time.fixedDeltaTime;
            if (radians > 0)
                transform.rotation = Quaternion.AngleAxis(radians * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
        }
    }

    internal static class Physics
    {
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // An overlap that starts sends OnTriggerEnter when either side is a trigger, else OnCollisionEnter.
        internal static void Step()
        {
            GameObject[] live = StandIn.Engine.objects.Where(o => o.activeInHierarchy).ToArray();
            foreach (Rigidbody body in live.SelectMany(o => o.GetComponents<Rigidbody>()))
                body.Turn();
            Collider[] colliders = live.SelectMany(o => o.GetComponents<Collider>()).ToArray();
            touching.RemoveWhere(p => !p.Item1 || !p.Item2);
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Any two overlapping colliders report, with or without a Rigidbody, and no
                    // Stay or Exit message follows, unlike Unity.
                    if (Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius)
                        touching.Remove((a, b));
                    else if (touching.Add((a, b)) && a && b)
                        if (a.isTrigger || b.isTrigger)
                        {
                            StandIn.Engine.SendAll(a.gameObject, "OnTriggerEnter", b);
                            StandIn.Engine.SendAll(b.gameObject, "OnTriggerEnter", a);
                        }
                        else
                        {
                            StandIn.Engine.SendAll(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                            StandIn.Engine.SendAll(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
                        }
                }
        }
    }
}
