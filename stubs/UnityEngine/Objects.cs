// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform,
// MonoBehaviour, Camera and message sending. Not Unity's code; the scene lives in Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public class Object
    {
        public string name;

        public static void Destroy(Object obj)
        {
            // Destroying any component queues its whole GameObject here; Unity's Destroy on a
            // component removes only that component.
            var go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) Host.destroyQueue.Add(go);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var copy = Copy(source, null, source.name + "(Clone)");
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return original is GameObject ? copy : copy.GetComponent(original.GetType());
        }

        static GameObject Copy(GameObject source, Transform parent, string name)
        {
            var go = new GameObject(name) { tag = source.tag };
            go.transform.parent = parent;
            go.transform.position = source.transform.position;
            go.transform.rotation = source.transform.rotation;
            foreach (var c in source.components.Where(c => !(c is Transform)))
                go.components.Add(c.CopyTo(go));
            foreach (var child in source.transform.children)
                Copy(child.gameObject, go.transform, child.gameObject.name);
            return go;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene = true, destroyed;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake is not called here, while Unity calls it as soon as AddComponent adds a
            // script; the component's name is a copy taken now, whereas in Unity a component's
            // name is always its GameObject's.
            var c = new T { gameObject = this, name = name };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        internal Component GetComponent(Type t) => components.FirstOrDefault(t.IsInstanceOfType);

        public bool CompareTag(string t) => tag == t;
        public Renderer renderer => GetComponent<Renderer>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Animation animation => GetComponent<Animation>();
        public AudioSource audio => GetComponent<AudioSource>();
        public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();
        public Collider collider => GetComponent<Collider>();

        /// <summary>
        /// A tag nobody uses gives an empty array here; Unity throws when the tag is not defined in
        /// its tag manager.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Host.scene.Where(g => g.tag == tag).ToArray();

        /// <summary>
        /// Matches the exact name only; Unity's Find also accepts a path with slashes.
        /// </summary>
        public static GameObject Find(string name) => Host.scene.FirstOrDefault(g => g.name == name);

        public void SendMessage(string methodName) => Send(new[] { this }, methodName, null, false, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => Send(new[] { this }, methodName, value, true, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => Send(new[] { this }, methodName, null, false, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => Send(new[] { this }, methodName, value, true, options);
        public void BroadcastMessage(string methodName) => Send(Tree(), methodName, null, false, SendMessageOptions.RequireReceiver);
        public void BroadcastMessage(string methodName, object value) => Send(Tree(), methodName, value, true, SendMessageOptions.RequireReceiver);
        public void BroadcastMessage(string methodName, SendMessageOptions options) => Send(Tree(), methodName, null, false, options);

        internal IEnumerable<GameObject> Tree() =>
            new[] { this }.Concat(transform.children.ToList().SelectMany(c => c.gameObject.Tree()));

        static void Send(IEnumerable<GameObject> targets, string name, object value, bool hasValue, SendMessageOptions options)
        {
            bool received = false;
            foreach (var go in targets.ToList())
                received |= go.Invoke(name, value, hasValue);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Console.Error.WriteLine("SendMessage " + name + " has no receiver!");
        }

        /// <summary>Calls the named method (any access, 0 or 1 parameter) on each script; a number is
        /// converted to the parameter's type and a returned IEnumerator runs as a coroutine.</summary>
        internal bool Invoke(string name, object value, bool hasValue)
        {
            if (!inScene) return false;
            bool received = false;
            foreach (var mb in components.OfType<MonoBehaviour>().ToList())
            {
                var method = mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                if (method == null) continue;
                received = true;
                var ps = method.GetParameters();
                var args = ps.Length == 0 ? Array.Empty<object>() : new[] { Convert(value, ps[0].ParameterType) };
                object result;
                try { result = method.Invoke(mb, args); }
                catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
                if (result is IEnumerator routine) mb.StartCoroutine(routine);
            }
            return received;
        }

        static object Convert(object value, Type type)
        {
            if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value)) return value;
            return System.Convert.ChangeType(value, type);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public Renderer renderer => gameObject.renderer;
        public Rigidbody rigidbody => gameObject.rigidbody;
        public Animation animation => gameObject.animation;
        public AudioSource audio => gameObject.audio;
        public ParticleEmitter particleEmitter => gameObject.particleEmitter;
        public Collider collider => gameObject.collider;

        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
        public void BroadcastMessage(string methodName) => gameObject.BroadcastMessage(methodName);
        public void BroadcastMessage(string methodName, object value) => gameObject.BroadcastMessage(methodName, value);
        public void BroadcastMessage(string methodName, SendMessageOptions options) => gameObject.BroadcastMessage(methodName, options);

        /// <summary>A copy with the same field values, for Instantiate.</summary>
        internal virtual Component CopyTo(GameObject go)
        {
            // MemberwiseClone shares arrays, lists and other reference fields between original and
            // copy, and references into the copied hierarchy still point at the original; Unity's
            // Instantiate duplicates serialized arrays and redirects such references to the
            // copies.
            var c = (Component)MemberwiseClone();
            c.gameObject = go;
            c.name = go.name;
            return c;
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPosition;
        Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform == null ? value : parentTransform.rotation.Inverse() * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : parentTransform.rotation.Inverse() * value;
        }

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public int childCount => children.Count;
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double wakeAt;
        internal int frame;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>Runs the routine to its first yield now; Host resumes it in later frames.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            if (Host.Advance(c)) Host.coroutines.Add(c);
            return c;
        }

        internal override Component CopyTo(GameObject go)
        {
            var c = (MonoBehaviour)base.CopyTo(go);
            c.started = false;
            return c;
        }
    }

    public class Camera : MonoBehaviour
    {
        /// <summary>The camera of the live object tagged MainCamera.</summary>
        public static Camera mainCamera =>
            Host.scene.Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }
}
