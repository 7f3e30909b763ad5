// Stand-in for the Unity engine: scene objects, components, the frame loop and the plain engine
// services that the scripts in src/ call. It is not Unity; it does only what lets them run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public Transform transform;
        bool active = true;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            // Every object here is a UI object, so its transform is a RectTransform.
            transform = AddComponent<RectTransform>();
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
        }

        /// <summary>
        /// Unity's Find also accepts slash paths through the hierarchy, while this stub compares
        /// only whole names.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
        }

        /// <summary>
        /// Unity runs Awake inside AddComponent on an active object, while here it waits for the
        /// next Awaken in RunFrame.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return GetComponents<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component, IEnumerable
    {
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        readonly List<Transform> children = new List<Transform>();

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public IEnumerator GetEnumerator()
        {
            return children.GetEnumerator();
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class Canvas : Component
    {
    }

    public class Camera : Component
    {
    }

    public class Behaviour : Component
    {
        internal bool awoken, started;

        // Awake, Start and Update are the script's own, often private, methods.
        internal void Call(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.After(time, () => Call(methodName));
        }

        public void StartCoroutine(IEnumerator routine)
        {
            // Runs to its first yield now, then on from each yield: a WaitForSeconds on time, else
            // the next frame.
            if (routine.MoveNext())
            {
                Engine.After((routine.Current as WaitForSeconds)?.seconds ?? 0, () => StartCoroutine(routine));
            }
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// The host's frame loop, run by the start: Awake when an object is first active, Start
    /// before its first Update, then Update, Invoke and coroutines on time, and at the end of the
    /// frame the scene load that SceneManager.LoadScene asked for.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        // Builds scene 0, the only scene in the build.
        public static Action buildScene;
        internal static bool loadScene;
        static readonly List<(float time, Action action)> timers = new List<(float, Action)>();

        internal static void After(float seconds, Action action)
        {
            timers.Add((Time.time + seconds, action));
        }

        public static void RunFrame()
        {
            Awaken();
            Time.time += Time.deltaTime;
            foreach (Behaviour behaviour in Live().Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (Behaviour behaviour in Live())
            {
                behaviour.Call("Update");
            }
            List<(float time, Action action)> due = timers.FindAll(t => t.time <= Time.time);
            timers.RemoveAll(t => t.time <= Time.time);
            due.ForEach(t => t.action());
            if (loadScene)
            {
                loadScene = false;
                objects.Clear();
                timers.Clear();
                buildScene();
            }
            Awaken();
        }

        static void Awaken()
        {
            foreach (Behaviour behaviour in Live().Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                behaviour.Call("Awake");
            }
        }

        static List<Behaviour> Live()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Behaviour>()).ToList();
        }
    }

    public static class Time
    {
        /// <summary>
        /// Unity measures deltaTime each frame, but here it is fixed at 0.02 s, so every frame
        /// advances Time.time by 0.02.
        /// </summary>
        public static float deltaTime = 0.02f;
        public static float time;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
    }

    public enum CursorMode
    {
        Auto
    }

    public static class Cursor
    {
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            Console.WriteLine("Cursor.SetCursor " + texture.name);
        }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            // Here the URL is only printed, while Unity opens it.
            Console.WriteLine("Application.OpenURL " + url);
        }
    }

    public static class RectTransformUtility
    {
        // For a Screen Space Overlay canvas: its rect fills the screen, its pivot at the centre.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // This stub ignores cam and the rect's pivot and position, unlike Unity. It only
            // subtracts half of sizeDelta, so (1000, 600) on 1920x1080 gives (40, 60).
            localPoint = new Vector2(screenPoint.x - rect.sizeDelta.x / 2, screenPoint.y - rect.sizeDelta.y / 2);
            return true;
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red => new Color(1, 0, 0, 1);
        public static Color green => new Color(0, 1, 0, 1);
        public static Color white => new Color(1, 1, 1, 1);

        public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
    }

    // Art is a blank placeholder: a texture or a sprite is just a named object.
    public class Texture
    {
        public string name;
    }

    public class Texture2D : Texture
    {
    }

    public class Sprite
    {
        public string name;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Console.WriteLine("SceneManager.LoadScene " + sceneBuildIndex);
            Engine.loadScene = true;
        }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        Action calls;

        public void AddListener(Action call)
        {
            calls += call;
        }

        public void Invoke()
        {
            calls?.Invoke();
        }
    }
}
