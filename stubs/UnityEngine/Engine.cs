// A plain stand-in for the Unity engine: its frame loop, time, keys, camera, animator, renderers,
// colliders, sphere overlaps and PlayerPrefs. Engine.Frame and Input.Press are the host's own.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Engine
    {
        // One frame: Start for behaviours not yet started, then Update for all, on active objects
        // that were there when the frame began; then the destroyed objects go and the keys are let go.
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<Behaviour> behaviours = GameObject.scene.SelectMany(g => g.components).OfType<Behaviour>().ToList();
            foreach (Behaviour behaviour in behaviours)
            {
                if (behaviour.gameObject.activeSelf && !behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            foreach (Behaviour behaviour in behaviours)
            {
                if (behaviour.gameObject.activeSelf && behaviour.started)
                {
                    behaviour.Call("Update");
                }
            }
            GameObject.scene.RemoveAll(GameObject.destroyed.Contains);
            GameObject.destroyed.Clear();
            Input.keys.Clear();
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        internal static HashSet<string> keys = new HashSet<string>();

        // The key is down for the next frame.
        public static void Press(string key)
        {
            keys.Add(key);
        }

        public static bool GetKeyDown(string key)
        {
            return keys.Contains(key);
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>(); }
        }
    }

    public class Animator : Behaviour
    {
        private Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.GetValueOrDefault(name);
        }

        // A copy gets parameters of its own.
        internal override Component Clone()
        {
            Animator copy = (Animator)base.Clone();
            copy.bools = new Dictionary<string, bool>(bools);
            return copy;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Collider : Component
    {
    }

    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return GameObject.scene.Where(g => g.activeSelf && Vector3.Distance(g.transform.position, position) <= radius)
                .Select(g => g.GetComponent<Collider>()).Where(c => c != null).ToArray();
        }
    }

    // Kept in memory; Save writes them to a file in the working folder, read back on first use.
    public static class PlayerPrefs
    {
        private const string file = "PlayerPrefs.json";
        private static Dictionary<string, string> prefs;

        private static Dictionary<string, string> Prefs
        {
            get { return prefs ??= File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>(); }
        }

        public static void SetString(string key, string value)
        {
            Prefs[key] = value;
        }

        public static void SetInt(string key, int value)
        {
            Prefs[key] = value.ToString();
        }

        public static string GetString(string key)
        {
            return Prefs.GetValueOrDefault(key, "");
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Prefs.TryGetValue(key, out string value) && int.TryParse(value, out int number) ? number : defaultValue;
        }

        public static void Save()
        {
            File.WriteAllText(file, JsonSerializer.Serialize(Prefs));
        }
    }
}
