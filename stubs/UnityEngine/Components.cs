// Stand-in for the engine's built-in components. No physics, animation, rendering or audio runs:
// each keeps the values the scripts set, for them and the host to read back.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public void SetFloat(string name, float value) => floats[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0;
    }

    /// <summary>Mass 1; forces change velocity only, and nothing moves the body.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public void AddForce(Vector2 force) => velocity = velocity + force * Time.fixedDeltaTime;

        /// <summary>Turns the force by the body's 2D rotation, the angle about z; a turn about y leaves it as it is.</summary>
        public void AddRelativeForce(Vector2 force)
        {
            var q = transform.rotation;
            float z = System.MathF.Atan2(2 * (q.x * q.y + q.w * q.z), q.w * q.w - q.x * q.x + q.y * q.y - q.z * q.z);
            AddForce(new Vector2(force.x * System.MathF.Cos(z) - force.y * System.MathF.Sin(z), force.x * System.MathF.Sin(z) + force.y * System.MathF.Cos(z)));
        }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset, size;
    }

    /// <summary>Built by the host for the collision messages.</summary>
    public class Collision2D
    {
        public Collider2D collider { get; }
        public Collision2D(Collider2D collider) { this.collider = collider; }
    }

    /// <summary>Plays nothing: the clips asked for are kept in played.</summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1;
        [System.NonSerialized] public readonly List<AudioClip> played = new List<AudioClip>();
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class SpriteRenderer : Behaviour { }

    public class Canvas : Behaviour { }
}
