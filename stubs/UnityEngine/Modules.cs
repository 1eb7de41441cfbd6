// A plain stand-in for the Unity engine: the navmesh agent (straight lines, no navmesh), the UI
// widgets with their events, and scene loading by build index.
using System.Collections.Generic;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed;
        public bool isStopped;
        private Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        // Each frame, unless stopped, it moves straight toward the destination, never past it.
        internal override void Call(string methodName)
        {
            if (methodName == "Update" && !isStopped && destination.HasValue)
            {
                transform.position = Vector3.MoveTowards(transform.position, destination.Value, speed * Time.deltaTime);
            }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly Dictionary<int, System.Action> builders = new Dictionary<int, System.Action>();

        // The host's own: the builder of the scene with that build index.
        public static void Register(int buildIndex, System.Action build)
        {
            builders[buildIndex] = build;
        }

        // Destroys every object of the current scene, then builds the scene of that build index.
        public static void LoadScene(int sceneBuildIndex)
        {
            GameObject.scene.Clear();
            GameObject.destroyed.Clear();
            builders[sceneBuildIndex]();
        }
    }
}
