// Stand-in for UnityEngine's built-in components and assets that the game only reads and writes
// state on (no rendering, physics or audio output): Camera, AudioSource/AudioClip, Sprite,
// Renderer/SpriteRenderer/Material, ParticleSystem, Rigidbody, the colliders and Collision.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Sprite : Object { }

    // Nothing is rendered, so the material only takes the calls.
    public class Material : Object
    {
        public void EnableKeyword(string keyword) { }
        public void SetColor(string name, Color value) { }
    }

    public class Renderer : Component
    {
        Material mat;
        public Material material => mat ?? (mat = new Material { name = "Default-Material (Instance)" });
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public class ParticleSystem : Component
    {
        int maxParticlesValue = 1000;

        public MainModule main => new MainModule(this);

        // A view onto the ParticleSystem: setting a property writes through to it.
        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public int maxParticles { get => system.maxParticlesValue; set => system.maxParticlesValue = value; }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider { }
    public class SphereCollider : Collider { }
    public class CapsuleCollider : Collider { }

    // What OnCollisionEnter/Stay receive; the host makes one for the other object.
    public class Collision
    {
        public Collision(GameObject other)
        {
            gameObject = other;
            collider = other.GetComponent<Collider>();
        }

        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
        public Collider collider { get; }
    }
}
