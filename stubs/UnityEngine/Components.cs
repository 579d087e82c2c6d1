// Stand-in for the Unity engine's built-in components and assets: rigidbodies, colliders, audio,
// particles, lights, renderers, materials, textures, text and cameras. They hold the state the
// game's scripts set and read; there is no renderer, no sound and no physics solver.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Moves by its velocity each frame unless kinematic; no gravity and no collisions.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public bool isKinematic;
        public bool useGravity = true;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic)
            {
                velocity += mode == ForceMode.Force ? force / mass * Time.deltaTime
                    : mode == ForceMode.Impulse ? force / mass : force;
            }
        }

        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) => AddForce(transform.rotation * force, mode);

        /// <summary>Pushes away from the point, weaker with distance and nothing past the radius.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            Vector3 away = transform.position - explosionPosition;
            if (away.magnitude <= explosionRadius)
            {
                AddForce(away.normalized * explosionForce * (1 - away.magnitude / explosionRadius), mode);
            }
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;

        /// <summary>The rigidbody on this object or the nearest parent that has one.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    if (t.GetComponent<Rigidbody>() is Rigidbody body) return body;
                }
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
    }

    public class WheelCollider : Collider
    {
        public bool isGrounded { get; set; } = true;
    }

    public static class Physics
    {
        /// <summary>Enabled colliders of active objects that lie within the radius.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Host.all.Where(g => g.activeInHierarchy && (g.transform.position - position).magnitude <= radius)
                .SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled).ToArray();
    }

    public class AudioClip : Object
    {
    }

    /// <summary>A disabled source is silent.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        bool playing;

        public bool isPlaying => playing && enabled;
        public void Play() => playing = enabled;
        public void Stop() => playing = false;
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        public float startSize = 1, startSpeed = 1, startLifetime = 1;

        public bool isPlaying { get; private set; }
        public EmissionModule emission => new EmissionModule { system = this };

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Clear()
        {
        }

        /// <summary>Writes through to the system it came from.</summary>
        public struct EmissionModule
        {
            internal ParticleSystem system;

            public bool enabled
            {
                get => system.enableEmission;
                set => system.enableEmission = value;
            }
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        [NonSerialized] bool ownMaterial;

        /// <summary>This renderer's own copy of the shared material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (!ownMaterial && sharedMaterial != null)
                {
                    sharedMaterial = new Material(sharedMaterial);
                    ownMaterial = true;
                }
                return sharedMaterial;
            }
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Texture mainTexture;

        public Material(string name) => this.name = name;

        public Material(Material source) : this(source.name + " (Instance)")
        {
            mainTexture = source.mainTexture;
            colors = new Dictionary<string, Color>(source.colors);
        }

        public void SetColor(string name, Color color) => colors[name] = color;
        public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : default;
    }

    public class Texture : Object
    {
    }

    /// <summary>With no renderer behind it, read pixels stay blank.</summary>
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; }
        public int height { get; }

        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    /// <summary>A fixed linear view centred on the camera: 18 by 32 units, depth along z.</summary>
    public class Camera : Behaviour
    {
        const float ViewWidth = 18, ViewHeight = 32;

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            return new Vector3(0.5f + d.x / ViewWidth, 0.5f + d.y / ViewHeight, d.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position) =>
            transform.position + new Vector3((position.x - 0.5f) * ViewWidth, (position.y - 0.5f) * ViewHeight, position.z);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}
