// Stand-in for the engine's API, written for this game's scripts; it is not the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Takes the object out of the scene at once; it gets no further messages.
        /// </summary>
        public static void Destroy(GameObject gameObject)
        {
            gameObject.destroyed = true;
            GameObject.scene.Remove(gameObject);
        }

        /// <summary>
        /// Puts a copy of the original into the scene, named as the engine names it, with its tag
        /// and copies of its components.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            foreach (Component component in original.components)
            {
                copy.components.Add(component.CopyTo(copy));
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// The loaded scene: every live GameObject, in the order they were made.
        /// </summary>
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public string name;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => scene.Find(o => o.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) => scene.FindAll(o => o.tag == tag).ToArray();

        /// <summary>
        /// Calls the method of that name on every behaviour of this object.
        /// </summary>
        internal void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                behaviour.Receive(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public void Translate(float x, float y, float z)
        {
            position += new Vector3(x, y, z);
        }
    }

    public class MonoBehaviour : Component
    {
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal bool started;

        /// <summary>
        /// Calls the message's method where this behaviour has one, private ones included, as the
        /// engine does; a destroyed object gets none.
        /// </summary>
        internal void Receive(string methodName, object value)
        {
            if (gameObject.destroyed)
            {
                return;
            }
            var key = (GetType(), methodName);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                messages[key] = method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }

    /// <summary>
    /// The engine's frame, which the host calls once per frame.
    /// </summary>
    public static class PlayerLoop
    {
        /// <summary>
        /// One fixed step of 0.02 s per frame.
        /// </summary>
        internal const float fixedDeltaTime = 0.02f;

        public static void RunFrame()
        {
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Receive("Start", null);
            }
            Send("FixedUpdate");
            Physics2D.Simulate();
            Send("Update");
            Input.keysDown.Clear();
        }

        private static void Send(string methodName)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                behaviour.Receive(methodName, null);
            }
        }

        private static List<MonoBehaviour> Behaviours() => GameObject.scene.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
    }
}
