// Stand-in for the Unity engine's core (UnityEngine, UnityEngine.Events), not Unity itself: only the
// members the game's scripts call and the start reads, with the engine rules of ../shared/design.md.
// Beyond Unity's names it has Engine.RunFrame (one frame), Engine.scenes (scene name to the code that
// builds it) and Engine.PressKey (a key down for the next frame), and, for the screen,
// AudioSource.started and Animator.lastState.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> toDestroy = new List<GameObject>();
        internal static List<Waiting> waiting = new List<Waiting>();
        internal static List<AudioSource> playing = new List<AudioSource>();
        internal static HashSet<string> pressed = new HashSet<string>(), keysDown = new HashSet<string>();
        internal static string sceneToLoad, sceneName = "";
        internal static int frame;
        internal static double time;

        public static void PressKey(string key) { pressed.Add(key); }

        /// <summary>Runs one frame; a scene asked for between frames is loaded first.</summary>
        public static void RunFrame(float seconds)
        {
            LoadScene();
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            time = Math.Round(time + Time.deltaTime, 6);
            keysDown = pressed;
            pressed = new HashSet<string>();
            foreach (AudioSource s in playing) s.time += Time.deltaTime;
            StartPending();
            ForEachBehaviour("Update");
            foreach (Waiting w in waiting.ToList())
            {
                if (waiting.Contains(w) && frame > w.frame && time >= w.until)
                {
                    waiting.Remove(w);
                    w.Run();
                }
            }
            ForEachBehaviour("LateUpdate");
            // Bodies move here after Update, the waits and LateUpdate. Unity steps physics in the
            // fixed update, which runs before Update.
            foreach (Rigidbody body in Live<Rigidbody>()) body.Step();
            foreach (GameObject go in toDestroy) Kill(go);
            toDestroy.Clear();
            LoadScene();
        }

        static void LoadScene()
        {
            if (sceneToLoad == null) return;
            sceneName = sceneToLoad;
            sceneToLoad = null;
            foreach (GameObject go in objects.Where(o => !o.kept).ToList()) Kill(go);
            scenes[sceneName]();
            StartPending();
        }

        internal static void Kill(GameObject go)
        {
            objects.Remove(go);
            waiting.RemoveAll(w => w.owner.gameObject == go);
            playing.RemoveAll(s => s.gameObject == go);
        }

        /// <summary>Awake for every behaviour that has come alive, then Start for them all.</summary>
        static void StartPending()
        {
            while (true)
            {
                foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => !b.awoken)) Awake(b);
                MonoBehaviour next = Live<MonoBehaviour>().FirstOrDefault(b => !b.started && b.enabled);
                if (next == null) return;
                next.started = true;
                Call(next, "Start");
            }
        }

        internal static void Awake(MonoBehaviour b)
        {
            b.awoken = true;
            Call(b, "Awake");
        }

        /// <summary>Calls the method of each started, enabled behaviour whose object is still active.</summary>
        static void ForEachBehaviour(string method)
        {
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
            {
                if (b.enabled && b.started && b.gameObject.activeInHierarchy) Call(b, method);
            }
        }

        /// <summary>Components of active objects in the scene; prefabs under an inactive holder are left out.</summary>
        internal static IEnumerable<T> Live<T>() where T : Component
        {
            return objects.ToList().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>());
        }

        internal static void Call(MonoBehaviour b, string method, params object[] args)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
        }
    }

    /// <summary>A coroutine or an Invoke call that waits for its frame and time.</summary>
    internal class Waiting
    {
        public MonoBehaviour owner;
        public IEnumerator routine;
        public string method;
        public int frame;
        public double until;

        public void Run()
        {
            if (method != null)
            {
                Engine.Call(owner, method);
            }
            else if (routine.MoveNext())
            {
                frame = Engine.frame;
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                until = Engine.time + (wait == null ? 0 : wait.seconds);
                Engine.waiting.Add(this);
            }
        }
    }

    public class Object
    {
        public string name;

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            GameObject clone = new GameObject(source.name + "(Clone)") { tag = source.tag };
            clone.SetActive(source.activeSelf);
            clone.components.Clear();
            // This copies only the original object's own components, and only shallowly. Unity's
            // Instantiate also clones the child objects and points references inside the copied
            // hierarchy at the copies.
            foreach (Component c in source.components)
            {
                Component copy = (Component)c.MemberwiseClone();
                copy.gameObject = clone;
                copy.Cloned();
                clone.components.Add(copy);
            }
            clone.transform = clone.GetComponent<Transform>();
            clone.transform.parent = null;
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            if (clone.activeInHierarchy)
            {
                foreach (MonoBehaviour b in clone.components.OfType<MonoBehaviour>()) Engine.Awake(b);
            }
            return original is GameObject ? clone as T : clone.GetComponent(original.GetType()) as T;
        }

        public static void Destroy(Object obj)
        {
            // Only a GameObject can be destroyed here, and a component argument fails the cast.
            // Unity's Destroy given a component removes just that component.
            Engine.toDestroy.Add((GameObject)obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Engine.Live<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            transform = (Transform)this.components[0];
            foreach (Type type in components.Where(t => t != typeof(RectTransform))) AddComponent(type);
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) { active = value; }

        internal Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public void SendMessage(string methodName, object value)
        {
            // An object with no matching method is skipped silently here. By default, Unity's
            // SendMessage logs an error when nothing receives the message.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, methodName, value);
        }

        public static GameObject FindWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        /// <summary>Gives a copy made by Instantiate its own state.</summary>
        internal virtual void Cloned() { }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override void Cloned() { awoken = started = false; }

        public void StartCoroutine(IEnumerator routine)
        {
            new Waiting { owner = this, routine = routine }.Run();
        }

        public void Invoke(string methodName, float time)
        {
            Engine.waiting.Add(new Waiting { owner = this, method = methodName, frame = Engine.frame, until = Engine.time + time });
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent;

        public void SetParent(Transform parent) { this.parent = parent; }

        public void Translate(Vector3 translation) { position = position + rotation * translation; }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
    }

    public class RectTransform : Transform { }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Mathf.Clamp(t, 0, 1);
        }

        public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        /// <summary>Turns about z, then x, then y, by degrees.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
        }

        static Quaternion Axis(float ax, float ay, float az, float degrees)
        {
            double half = degrees * Math.PI / 360;
            float s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
            return new Vector3(r.x, r.y, r.z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
        public static Color clear { get { return new Color(0, 0, 0, 0); } }

        public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) { random = new System.Random(seed); }

        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }

        /// <summary>
        /// max is never returned here, while Unity's float Range can return it.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;

        public static float time { get { return (float)Engine.time; } }
    }

    public static class Input
    {
        public static bool GetKeyDown(string name) { return Engine.keysDown.Contains(name); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for one run, and only ints are kept. Unity's PlayerPrefs are
        /// saved between runs and also hold floats and strings.
        /// </summary>
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) { return ints.TryGetValue(key, out int value) ? value : 0; }

        public static void SetInt(string key, int value) { ints[key] = value; }

        public static void DeleteKey(string key) { ints.Remove(key); }

        public static void DeleteAll() { ints.Clear(); }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return Engine.Live<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); }
        }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>Every clip started, by Play or PlayOneShot, for the screen to show.</summary>
        public static List<AudioClip> started = new List<AudioClip>();
        public AudioClip clip;
        public float volume = 1;
        public bool mute;
        public float time;

        public void Play()
        {
            if (clip == null) return;
            time = 0;
            started.Add(clip);
            if (!Engine.playing.Contains(this)) Engine.playing.Add(this);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            // volumeScale is ignored and the clip is only recorded here; in Unity it scales the
            // one-shot's volume.
            if (clip != null) started.Add(clip);
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>The trigger last set, or the bool last changed, for the screen to show.</summary>
        public string lastState = "";
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        internal override void Cloned() { bools = new Dictionary<string, bool>(bools); }

        public void SetTrigger(string name) { lastState = name; }

        public void SetBool(string name, bool value)
        {
            if (bools.TryGetValue(name, out bool old) && old == value) return;
            bools[name] = value;
            lastState = value ? name : "not " + name;
        }
    }

    public abstract class Collider : Component
    {
        public bool isTrigger;

        /// <summary>The box this collider fills, as its lowest and highest corners.</summary>
        internal abstract Vector3[] Box();

        internal bool Overlaps(Collider other)
        {
            Vector3[] a = Box(), b = other.Box();
            return a[0].x < b[1].x && b[0].x < a[1].x && a[0].y < b[1].y && b[0].y < a[1].y
                && a[0].z < b[1].z && b[0].z < a[1].z;
        }

        internal static Vector3[] Around(Vector3 middle, Vector3 half) { return new[] { middle - half, middle + half }; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public Vector3 center;

        internal override Vector3[] Box() { return Around(transform.position + center, size / 2); }
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2;
        public Vector3 center;
        public bool isGrounded;
        HashSet<Collider> touching = new HashSet<Collider>();

        internal override void Cloned() { touching = new HashSet<Collider>(); }

        internal override Vector3[] Box()
        {
            // The capsule is treated as an axis-aligned box with half sizes of radius, height/2
            // (at least radius) and radius. Unity tests the capsule shape itself.
            return Around(transform.position + center, new Vector3(radius, Math.Max(height / 2, radius), radius));
        }

        public void Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            // Grounded here means at or below y 0, where the motion is clamped. Unity's isGrounded
            // comes from touching colliders below, with no built-in floor.
            isGrounded = p.y <= 0;
            if (isGrounded) p.y = 0;
            transform.position = p;
            foreach (Collider other in Engine.Live<Collider>().Where(c => c != this))
            {
                if (!Overlaps(other))
                {
                    touching.Remove(other);
                }
                else if (!other.isTrigger)
                {
                    // Solid colliders do not stop the motion here, and the hit is sent on every
                    // Move while they overlap. Unity's Move stops or slides the controller at them
                    // instead.
                    gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { gameObject = other.gameObject });
                }
                else if (touching.Add(other))
                {
                    // Here OnTriggerEnter goes only to the trigger's object. Unity also sends it
                    // to the object of the controller that entered.
                    other.gameObject.SendMessage("OnTriggerEnter", this);
                }
            }
        }
    }

    public class ControllerColliderHit
    {
        public GameObject gameObject;
    }

    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;

        /// <summary>Adds force/mass to the velocity at once, as an impulse.</summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity = velocity + force / mass;
        }

        internal void Step()
        {
            // Gravity is fixed at 9.81 and y 0 acts as a floor. Unity uses Physics.gravity and has
            // no floor unless a collider is placed there.
            velocity.y -= 9.81f * Time.deltaTime;
            Vector3 p = transform.position + velocity * Time.deltaTime;
            if (p.y <= 0)
            {
                p.y = 0;
                velocity.y = 0;
            }
            transform.position = p;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke() { foreach (UnityAction call in listeners.ToList()) call(); }
    }

    public class UnityEvent<T0>
    {
        List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in listeners.ToList()) call(arg0); }
    }
}
