// Stand-in for the Unity engine's player loop, input, prefs and resources. The Engine class is this
// stand-in's own host, for the example and the tests: it runs frames, holds keys, registers prefabs
// and empties the scene.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow, Space }

    public static class Engine
    {
        public const float FrameTime = 0.02f;
        public static int frame;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Invocation> invokes = new List<Invocation>();
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due;
            public float rate;
        }

        public static void Hold(KeyCode key, bool down)
        {
            if (down)
                held.Add(key);
            else
                held.Remove(key);
        }

        internal static bool IsHeld(KeyCode key) => held.Contains(key);

        public static void RegisterPrefab(string path, GameObject prefab) => prefabs[path] = prefab;

        internal static GameObject Prefab(string path) => prefabs.TryGetValue(path, out GameObject prefab) ? prefab : null;

        public static void Clear()
        {
            objects.Clear();
            invokes.Clear();
            held.Clear();
            prefabs.Clear();
            touching.Clear();
            frame = 0;
            PlayerPrefs.Clear();
            AkSoundEngine.events.Clear();
            AkSoundEngine.rtpcs.Clear();
        }

        static List<MonoBehaviour> Behaviours() => Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled).ToList();

        static void Run(string methodName)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && b.enabled && b.gameObject.activeInHierarchy)
                    b.Call(methodName);
        }

        // One frame: Start for every behaviour not yet started, FixedUpdate, the physics step, Update, then due Invokes.
        public static void Frame()
        {
            for (List<MonoBehaviour> fresh; (fresh = Behaviours().Where(b => !b.started).ToList()).Count > 0;)
                foreach (MonoBehaviour b in fresh)
                {
                    b.started = true;
                    b.Call("Start");
                }
            Run("FixedUpdate");
            // Each frame runs exactly one FixedUpdate and one physics step of FrameTime. Unity may
            // run several fixed steps in a frame, or none.
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
                body.Step(FrameTime);
            Contacts();
            Run("Update");

            foreach (Invocation i in invokes.ToList())
            {
                if (i.target.destroyed)
                    invokes.Remove(i);
                else if (i.due <= Time.time + 0.0001f && invokes.Contains(i))
                {
                    if (i.rate > 0)
                        i.due += i.rate;
                    else
                        invokes.Remove(i);
                    i.target.Call(i.method);
                }
            }
            frame++;
        }

        // Overlapping spheres, at least one of them on a Rigidbody and not both on the same one, get the
        // Enter, Stay and Exit messages; a trigger on either side makes them trigger messages.
        static void Contacts()
        {
            Collider[] colliders = Object.FindObjectsOfType<Collider>();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody bodyA = a.GetComponentInParent<Rigidbody>(), bodyB = b.GetComponentInParent<Rigidbody>();
                    // Both bodies null counts as the same body, so two colliders without a
                    // Rigidbody never touch, which agrees with Unity. Overlap is measured only as
                    // distance between centres against the sum of the two radii.
                    if (ReferenceEquals(bodyA, bodyB) || Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius)
                        continue;
                    now.Add((a, b));
                    Dispatch(a, b, touching.Contains((a, b)) ? "Stay" : "Enter");
                }
            foreach ((Collider a, Collider b) in touching.Where(p => !now.Contains(p)).ToList())
                Dispatch(a, b, "Exit");
            touching = now;
        }

        static void Dispatch(Collider a, Collider b, string phase)
        {
            string methodName = (a.isTrigger || b.isTrigger ? "OnTrigger" : "OnCollision") + phase;
            Vector3 point = a.transform.position + (b.transform.position - a.transform.position) * (a.radius / (a.radius + b.radius));
            Send(a, b, methodName, point);
            Send(b, a, methodName, point);
        }

        static void Send(Collider self, Collider other, string methodName, Vector3 point)
        {
            object message = methodName.StartsWith("OnTrigger") ? other : new Collision { collider = other, gameObject = other.gameObject, contacts = new[] { new ContactPoint { point = point } } };
            Rigidbody body = self.GetComponentInParent<Rigidbody>();
            foreach (GameObject go in new[] { self.gameObject, body?.gameObject }.Distinct())
                if (!(go is null) && go.activeInHierarchy)
                    go.SendMessage(methodName, message, SendMessageOptions.DontRequireReceiver);
        }
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.IsHeld(key);
    }

    public static class Resources
    {
        public static Object Load(string path) => Engine.Prefab(path);
    }

    // Kept in a key=value file in the working directory.
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        /// <summary>
        /// Values live in PlayerPrefs.txt in the working directory as key=value lines, not in
        /// Unity's per-platform store. Only ints are held.
        /// </summary>
        static Dictionary<string, int> Values => values ??= File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Values.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value) => Values[key] = value;

        public static void Save() => File.WriteAllLines(FileName, Values.Select(p => p.Key + "=" + p.Value));

        internal static void Clear() => values = new Dictionary<string, int>();
    }
}
