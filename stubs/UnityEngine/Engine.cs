// Stand-in for the engine's API, written for this game's scripts; it is not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The engine's log, written to standard error.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Resources
    {
        private static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// <summary>
        /// Registers a prefab under a name for Load, as the build's resources would hold it, out of the scene.
        /// </summary>
        public static void Add(string name, GameObject prefab)
        {
            GameObject.scene.Remove(prefab);
            prefabs[name] = prefab;
        }

        public static Object Load(string path) => prefabs.GetValueOrDefault(path);
    }

    /// <summary>
    /// An orthographic camera of size 5: 10 world units span the screen's height.
    /// </summary>
    public class Camera : Component
    {
        public static Camera main => GameObject.scene.Find(o => o.tag == "MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 10f / Screen.height;
            Vector3 camera = transform.position;
            return new Vector3(camera.x + (position.x - Screen.width / 2f) * unitsPerPixel,
                camera.y + (position.y - Screen.height / 2f) * unitsPerPixel, camera.z + position.z);
        }
    }

    /// <summary>
    /// Set by the host before each frame: the mouse in screen pixels and the keys pressed in that frame.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static readonly HashSet<string> keysDown = new HashSet<string>();

        public static bool GetKeyDown(string name) => keysDown.Contains(name);
    }

    public static class Screen
    {
        public static int width => 800;
        public static int height => 600;
    }

    public class SpriteRenderer : Component
    {
        public Material material { get; } = new Material();
    }

    public class Material
    {
        public Color color;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Slider : Component
    {
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The build's scene list, filled by the host: each scene's name and what builds its objects.
        /// </summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static void LoadScene(string sceneName)
        {
            if (!scenes.TryGetValue(sceneName, out Action build))
            {
                throw new ArgumentException($"Scene '{sceneName}' is not in the build's scene list");
            }
            foreach (GameObject gameObject in GameObject.scene)
            {
                gameObject.destroyed = true;
            }
            GameObject.scene.Clear();
            build();
        }
    }
}
