/*
 * Stand-in for Unity's UnityEngine.AI (NavMeshAgent), UnityEngine.SceneManagement (SceneManager)
 * and UnityEngine.UI (Button), written from what the scripts in src/ call. The agent walks
 * straight to its destination; a loaded scene is built by the host through sceneLoaded.
 */
using System;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool autoBraking = true;
        public bool isStopped;

        private bool hasPath;
        private Vector3 target;

        public Vector3 destination
        {
            get { return target; }
            set
            {
                target = value;
                hasPath = true;
            }
        }

        public bool pathPending
        {
            get { return false; }
        }

        /// <summary>Distance to the destination; 0 before one is set.</summary>
        public float remainingDistance
        {
            get { return hasPath ? Vector3.Distance(transform.position, target) : 0f; }
        }

        private void Update()
        {
            Vector3 way = target - transform.position;
            float step = speed * Time.deltaTime;
            if (hasPath && !isStopped)
            {
                transform.position = way.magnitude <= step ? target : transform.position + way.normalized * step;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static Scene active;

        /// <summary>Raised once a loaded scene is the active one, for the host to build it.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return active;
        }

        /// <summary>Loads at the end of the frame: the scene's objects are destroyed first.</summary>
        public static void LoadScene(string sceneName)
        {
            Host.sceneToLoad = sceneName;
        }

        internal static void Reset(string sceneName)
        {
            sceneLoaded = null;
            active = new Scene { name = sceneName };
        }

        internal static void Loaded(string sceneName)
        {
            active = new Scene { name = sceneName };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>The control that the scenes' buttons are; the host calls their handlers.</summary>
    public class Button : Behaviour
    {
    }
}
