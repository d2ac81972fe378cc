// Stand-in for the engine's components and assets (UnityEngine.Light, AudioSource, AudioClip, Animator,
// AnimationClip, Camera, Collider, MeshCollider, Rigidbody, Renderer, MeshRenderer, Material) and its
// physics (Physics, RaycastHit, LayerMask): every collider is a sphere of its radius around its object.
// There is no speaker or screen: sounds, animations and colour changes are printed as lines.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Light : Behaviour
    {
        public float intensity = 1;
        private Color lightColor = Color.white;

        public Color color
        {
            get => lightColor;
            set
            {
                if (!value.Equals(lightColor)) Engine.Log($"{name}: colour {value}");
                lightColor = value;
            }
        }
    }

    /// <summary>A blank placeholder: a name and a length in seconds.</summary>
    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    /// <summary>A blank placeholder: a name and a length in seconds.</summary>
    public class AnimationClip : Object
    {
        public float length;
        public AnimationClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        private float playingUntil = -1;

        public bool isPlaying => loop ? playingUntil >= 0 : Time.time < playingUntil;

        public void Play()
        {
            Engine.Log($"{name}: sound {clip?.name}{(loop ? " (loop)" : "")}");
            playingUntil = Time.time + (clip?.length ?? 0);
        }

        public void Stop()
        {
            if (isPlaying) Engine.Log($"{name}: sound {clip?.name} stopped");
            playingUntil = -1;
        }

        public void PlayOneShot(AudioClip oneShot) => Engine.Log($"{name}: sound {oneShot?.name}");

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Engine.Log($"sound {clip?.name} at {position}");
    }

    public class Animator : Behaviour
    {
        public void Play(string stateName) => Engine.Log($"{name}: animation {stateName}");

        public void CrossFade(string stateName, float transitionDuration) =>
            Engine.Log($"{name}: animation {stateName} (cross-fade {transitionDuration} s)");
    }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera on an active object.</summary>
        public static Camera main => Engine.FindAll<Camera>().FirstOrDefault(c => c.enabled);
    }

    public class Collider : Behaviour
    {
        /// <summary>Set by the scene: the sphere that stands for the collider's shape.</summary>
        public float radius = 0.5f;
    }

    public class MeshCollider : Collider { }

    public class Rigidbody : Component
    {
        private bool gravity;

        public bool useGravity
        {
            get => gravity;
            set
            {
                if (value && !gravity) Engine.Log($"{name} falls");
                gravity = value;
            }
        }
    }

    public class Material : Object { }

    public class Renderer : Behaviour
    {
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer { }

    public struct LayerMask
    {
        public int value;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        private static List<Collider> Live() => Engine.FindAll<Collider>().Where(c => c.enabled).ToList();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            foreach (Collider c in Live().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                // Nearest crossing of the ray with the collider's sphere.
                Vector3 toCenter = c.transform.position - origin;
                float along = Vector3.Dot(toCenter, dir);
                float miss = toCenter.magnitude * toCenter.magnitude - along * along;
                if (miss > c.radius * c.radius) continue;
                float half = (float)Math.Sqrt(c.radius * c.radius - miss);
                float d = Math.Max(0, along - half);
                if (along + half >= 0 && d <= maxDistance && (hitInfo.collider == null || d < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = c, distance = d };
            }
            return hitInfo.collider != null;
        }

        /// <summary>Calls OnTriggerEnter on both objects when two colliders begin to overlap.</summary>
        internal static void Triggers()
        {
            List<Collider> live = Live();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                    if (Vector3.Distance(live[i].transform.position, live[j].transform.position) < live[i].radius + live[j].radius)
                        now.Add((live[i], live[j]));
            foreach (var (a, b) in now.Where(p => !Engine.touching.Contains(p)))
            {
                foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>()) m.Call("OnTriggerEnter", b);
                foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>()) m.Call("OnTriggerEnter", a);
            }
            Engine.touching = now;
        }
    }
}
