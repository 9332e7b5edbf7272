/*
 * Stand-in for Unity's built-in components (Transform, Rigidbody, colliders, Camera, Animator,
 * AudioSource, renderers, meshes, ParticleSystem), written from what the scripts in src/ call.
 * Not a renderer and not a physics engine: a Rigidbody only moves by its velocity, and contacts
 * come from the host (Host.Contact).
 */
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum Space
    {
        World,
        Self
    }

    /// <summary>Has no parent, so local and world values are the same.</summary>
    public sealed class Transform : Component
    {
        [SerializeField]
        private Vector3 place;
        [SerializeField]
        private Quaternion turn = Quaternion.identity;
        [SerializeField]
        private Vector3 scale = Vector3.one;

        public Vector3 position
        {
            get { return place; }
            set { place = value; }
        }

        public Vector3 localPosition
        {
            get { return place; }
            set { place = value; }
        }

        public Quaternion rotation
        {
            get { return turn; }
            set { turn = value; }
        }

        public Vector3 eulerAngles
        {
            get { return turn.eulerAngles; }
            set { turn = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return turn.eulerAngles; }
            set { turn = Quaternion.Euler(value); }
        }

        public Vector3 localScale
        {
            get { return scale; }
            set { scale = value; }
        }

        public Vector3 forward
        {
            get { return turn * Vector3.forward; }
        }

        public Vector3 up
        {
            get { return turn * Vector3.up; }
        }

        public Vector3 right
        {
            get { return turn * Vector3.right; }
        }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            turn = relativeTo == Space.Self ? turn * Quaternion.Euler(eulers) : Quaternion.Euler(eulers) * turn;
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            place = point + q * (place - point);
            turn = q * turn;
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            place += relativeTo == Space.Self ? turn * translation : translation;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;

        private Vector3? target;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        /// <summary>Moves the body there at the next fixed step.</summary>
        public void MovePosition(Vector3 position)
        {
            target = position;
        }

        /// <summary>A force on a body of mass 1, over one fixed step.</summary>
        public void AddForce(Vector3 force)
        {
            velocity += force * Time.fixedDeltaTime;
        }

        internal void Step(float seconds)
        {
            if (target.HasValue)
            {
                position = target.Value;
                target = null;
            }
            position += velocity * seconds;
        }
    }

    public class Collider : Component
    {
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
    }

    public class Camera : Behaviour
    {
        /// <summary>The active object tagged MainCamera that has a Camera.</summary>
        public static Camera main
        {
            get
            {
                return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
            }
        }
    }

    /// <summary>Keeps what it is told, so that the host can read it.</summary>
    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public readonly List<string> triggers = new List<string>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Material : Object
    {
        public Material(string name)
        {
            this.name = name;
        }
    }

    public class Renderer : Component
    {
        /// <summary>Shared as it is set: no copy is made.</summary>
        public Material material;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Mesh : Object
    {
        private Vector3[] normalList = new Vector3[0];
        private readonly List<int[]> subMeshes = new List<int[]>();

        public Vector3[] normals
        {
            get { return (Vector3[])normalList.Clone(); }
            set { normalList = (Vector3[])value.Clone(); }
        }

        public int subMeshCount
        {
            get { return subMeshes.Count; }
        }

        public int[] GetTriangles(int submesh)
        {
            return (int[])subMeshes[submesh].Clone();
        }

        /// <summary>Sets a submesh's triangles; the next index adds a submesh.</summary>
        public void SetTriangles(int[] triangles, int submesh)
        {
            if (submesh == subMeshes.Count)
            {
                subMeshes.Add(null);
            }
            subMeshes[submesh] = (int[])triangles.Clone();
        }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    /// <summary>Alive until stopped or, when not looping, until its duration has passed.</summary>
    public class ParticleSystem : Component
    {
        public bool loop = true;
        public float duration = 5f;

        private bool stopped;
        private double startTime;

        internal override void OnLive()
        {
            stopped = false;
            startTime = Host.now;
        }

        public void Stop(bool withChildren = true)
        {
            stopped = true;
        }

        public bool IsAlive(bool withChildren = true)
        {
            return !stopped && (loop || Host.now - startTime < duration);
        }
    }
}
