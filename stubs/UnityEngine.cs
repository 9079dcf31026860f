// Plain stand-in for the Unity engine, not the engine: it holds only what the game's scripts call
// and what the start (example/) and the tests need to build and drive a scene. Physics, rendering
// and sound are not simulated; the host part moves objects and sends the engine's messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public static Vector2 zero = new Vector2(0, 0);

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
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

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static bool operator ==(Vector3 a, Vector3 b)
        {
            return a.x == b.x && a.y == b.y && a.z == b.z;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }

        public override bool Equals(object o)
        {
            return o is Vector3 && this == (Vector3)o;
        }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode();
        }
    }

    // Keeps the Euler angles it was made from.
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z)
        {
            Quaternion q;
            q.eulerAngles = new Vector3(x, y, z);
            return q;
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class Mathf
    {
        public static float Sign(float f)
        {
            return f >= 0 ? 1f : -1f;
        }
    }

    public class GameObject
    {
        // The loaded scene's objects.
        public static List<GameObject> scene = new List<GameObject>();

        public string name;
        public string tag = "Untagged";
        public bool keptOnLoad;
        public Transform transform;
        private List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            scene.Add(this);
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T)
                {
                    return (T)component;
                }
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that no object carries gives null here, as in Unity. An undefined tag also
            // gives null in this stub, whereas Unity throws.
            return scene.Find(o => o.tag == tag);
        }

        // Calls the named method, private or public, on each component that has it.
        public void SendMessage(string methodName, object value = null)
        {
            // A message with no receiver is silently ignored here, while Unity's default
            // SendMessage reports an error. Any component type can receive it, not only
            // MonoBehaviours.
            foreach (Component component in components.ToArray())
            {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method != null)
                {
                    method.Invoke(component, method.GetParameters().Length == 0 ? null : new object[] { value });
                }
            }
        }
    }

    public class Component
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }
        public string name { get { return gameObject.name; } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);

        // No parents here, so local and world positions are one.
        public Vector3 localPosition
        {
            get { return position; }
            set { position = value; }
        }
    }

    public class MonoBehaviour : Component
    {
        // Runs the coroutine to its end at once; WaitForSeconds really waits.
        public void StartCoroutine(IEnumerator routine)
        {
            // The caller blocks until the routine ends. Unity instead returns at the first yield
            // and resumes the routine in later frames.
            while (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                if (wait != null)
                {
                    Thread.Sleep((int)(wait.seconds * 1000));
                }
            }
        }

        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        public static void Destroy(GameObject obj)
        {
            // The object leaves the scene at once. Unity delays destruction until after the
            // current Update loop.
            GameObject.scene.Remove(obj);
        }

        public static void DontDestroyOnLoad(GameObject target)
        {
            target.keptOnLoad = true;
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

    public static class Application
    {
        public static string loadedLevelName;

        // Drops the old scene's objects but those kept by DontDestroyOnLoad.
        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            // No scene content is loaded here; the caller builds the new level's objects.
            GameObject.scene.RemoveAll(o => !o.keptOnLoad);
        }
    }

    public static class PlayerPrefs
    {
        // Kept in a file, one key=value a line, so the values outlast a restart.
        public static string path = "PlayerPrefs.txt";

        private static Dictionary<string, int> Read()
        {
            Dictionary<string, int> values = new Dictionary<string, int>();
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] pair = line.Split('=');
                    values[pair[0]] = int.Parse(pair[1]);
                }
            }
            return values;
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return Read().TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> values = Read();
            values[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in values)
            {
                lines.Add(pair.Key + "=" + pair.Value);
            }
            File.WriteAllLines(path, lines);
        }
    }

    public class AudioSource : Component
    {
        public bool isPlaying;

        public void Play()
        {
            // isPlaying stays true for good. In Unity it turns false again when the clip ends.
            isPlaying = true;
        }
    }

    public enum ForceMode2D
    {
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity = new Vector2(velocity.x + force.x / mass, velocity.y + force.y / mass);
        }
    }

    // A box of the given size around its object's position.
    public class Collider2D : Component
    {
        public bool enabled = true;
        public Vector2 size;
    }

    public class Collision2D
    {
        public Collider2D collider;

        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics2D
    {
        // Only a zero direction is served: the hit is the first enabled collider under the point.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            RaycastHit2D hit = new RaycastHit2D();
            foreach (GameObject o in GameObject.scene)
            {
                Collider2D c = o.GetComponent<Collider2D>();
                Vector3 p = o.transform.position;
                if (c != null && c.enabled && Math.Abs(origin.x - p.x) * 2 < c.size.x && Math.Abs(origin.y - p.y) * 2 < c.size.y)
                {
                    hit.collider = c;
                    break;
                }
            }
            return hit;
        }
    }

    public class Camera : Component
    {
        public float pixelWidth, pixelHeight, orthographicSize;

        public static Camera main
        {
            // With no MainCamera-tagged object this throws NullReferenceException, whereas Unity's
            // Camera.main gives null.
            get { return GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>(); }
        }

        // The screen centre is the camera's position; the screen's height spans twice orthographicSize.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            // p.z is ignored and the camera's z is returned. Unity uses p.z as the distance from
            // the camera.
            float scale = 2 * orthographicSize / pixelHeight;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - pixelWidth / 2) * scale, c.y + (p.y - pixelHeight / 2) * scale, c.z);
        }
    }

    public enum TouchPhase
    {
        Began,
        Ended
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    // Set by the host part as a mouse or finger would.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseDown, mouseUp;
        public static Touch[] touches = new Touch[0];

        public static int touchCount { get { return touches.Length; } }

        public static bool GetMouseButtonDown(int button)
        {
            // The button argument is ignored, so any button counts. Unity tells the buttons apart.
            return mouseDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return mouseUp;
        }
    }

    public class Texture
    {
    }

    public class Sprite
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class GUITexture : Component
    {
        public Texture texture;
        public Rect pixelInset;

        public bool HitTest(Vector3 p)
        {
            Rect r = pixelInset;
            return p.x >= r.x && p.x < r.x + r.width && p.y >= r.y && p.y < r.y + r.height;
        }
    }
}
