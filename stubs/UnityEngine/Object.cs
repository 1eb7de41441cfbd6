// A plain stand-in for the Unity engine: the objects of a scene, their components, and the members
// of them that the game's scripts call. No renderer, physics engine or navmesh.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static int lastId;
        private int id = ++lastId;

        public int GetInstanceID()
        {
            return id;
        }

        // Copies a GameObject with every component. Fields of the copy's components that named the
        // original object or one of its components name the copy's own; the rest stay as they are.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only a GameObject original works here; a component throws InvalidCastException,
            // while Unity copies its object and returns the matching component. Unlike Unity,
            // child objects are not copied, and no Awake runs on the copy.
            GameObject source = (GameObject)(Object)original;
            GameObject copy = new GameObject();
            copy.tag = source.tag;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component component in source.components.Skip(1))
            {
                Component clone = component.Clone();
                clone.id = ++lastId;
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (Component clone in copy.components)
            {
                for (System.Type type = clone.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(clone);
                        if (value == source)
                        {
                            field.SetValue(clone, copy);
                        }
                        else if (value is Component other && other.gameObject == source)
                        {
                            field.SetValue(clone, copy.components[source.components.IndexOf(other)]);
                        }
                    }
                }
            }
            return (T)(Object)copy;
        }

        // The object leaves the scene at the end of the frame.
        public static void Destroy(Object obj)
        {
            // Here a component argument throws InvalidCastException, while Unity removes just that
            // component. A destroyed object also never compares equal to null here, unlike Unity's
            // overloaded ==.
            GameObject.destroyed.Add((GameObject)obj);
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<GameObject> destroyed = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public GameObject()
        {
            AddComponent<Transform>();
            scene.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// No Awake or OnEnable is called here, unlike Unity, which calls them at once on an active
        /// object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public static GameObject FindWithTag(string tag)
        {
            return scene.FirstOrDefault(g => g.activeSelf && g.tag == tag);
        }

        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.Call(methodName);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Clone()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
        internal bool started;

        // The engine's call of Start, Update or a message.
        internal virtual void Call(string methodName)
        {
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal override void Call(string methodName)
        {
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, System.Type.EmptyTypes)?.Invoke(this, null);
        }

        public static void print(object message)
        {
            System.Console.WriteLine(message);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = new Quaternion(System.Numerics.Quaternion.Identity);
        private readonly List<Transform> children = new List<Transform>();

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform parent)
        {
            // Unlike Unity, the transform is never removed from a former parent's child list.
            parent.children.Add(this);
        }

        // Turns the rotation so that forward (z) points at the target.
        public void LookAt(Transform target)
        {
            float dx = target.position.x - position.x;
            float dy = target.position.y - position.y;
            float dz = target.position.z - position.z;
            float yaw = System.MathF.Atan2(dx, dz);
            float pitch = -System.MathF.Atan2(dy, System.MathF.Sqrt(dx * dx + dz * dz));
            rotation = new Quaternion(System.Numerics.Quaternion.CreateFromYawPitchRoll(yaw, pitch, 0));
        }

        // Turns the rotation by angle degrees about the axis, in the object's own space.
        public void Rotate(Vector3 axis, float angle)
        {
            System.Numerics.Vector3 normal = System.Numerics.Vector3.Normalize(new System.Numerics.Vector3(axis.x, axis.y, axis.z));
            rotation = new Quaternion(rotation.value * System.Numerics.Quaternion.CreateFromAxisAngle(normal, angle * System.MathF.PI / 180));
        }
    }
}
