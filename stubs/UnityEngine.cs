// Stand-in for the Unity engine's core (UnityEngine): objects, components, transforms, rendering names, input,
// time, saved prefs and the small value types the scripts use. Not the engine: only what src/ and the start call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Objects add themselves to Engine lists, each object keeps its components in a list that
    /// starts with its Transform, copies clone each other component member-wise and rebuild
    /// children under the new parent, and input, time, prefs and the screen are plain static fields
    /// that callers set.
    /// </summary>
    public class Object
    {
        public string name;

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject copies here: a component gives null from the cast and throws,
            // where Unity copies the component's object and returns the copied component.
            return (original as GameObject).Copy(null) as T;
        }

        public static void Destroy(Object obj)
        {
            // Only records the object, and a component is recorded as null, where Unity removes
            // that component.
            Engine.destroyed.Add(obj as GameObject);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.Live())
            {
                foreach (Component c in go.components)
                {
                    if (c is T found && (!(c is Behaviour b) || b.enabled))
                    {
                        return found;
                    }
                }
            }
            return null;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool active = true;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject go = new GameObject(type.ToString());
            go.AddComponent<Renderer>();
            go.AddComponent<Collider>();
            return go;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.Live())
            {
                if (go.tag == tag)
                {
                    return go;
                }
            }
            return null;
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name);
            copy.tag = tag;
            copy.active = active;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.rotation = transform.rotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component c in components)
            {
                if (!(c is Transform))
                {
                    copy.components.Add(c.CopyTo(copy));
                }
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        internal Component CopyTo(GameObject owner)
        {
            Component c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Time.time + time));
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent;
        internal List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            // Adds just the parent's position, where Unity also applies the parent's rotation and
            // scale.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Vector3 up
        {
            // Always world up, unlike Unity, where up turns with the rotation.
            get { return Vector3.up; }
        }

        public void SetParent(Transform p)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            position = world;
        }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;

        public Material material
        {
            // The shared material itself, where Unity gives each renderer its own copy.
            get { return sharedMaterial; }
            set { sharedMaterial = value; }
        }
    }

    public class Material : Object
    {
    }

    public class Sprite : Object
    {
    }

    public enum PrimitiveType
    {
        Cube
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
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

        public static Vector3 forward = new Vector3(0, 0, 1);
        public static Vector3 up = new Vector3(0, 1, 0);

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
        public static Vector3 operator *(float f, Vector3 a) => a * f;

        public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public static Quaternion identity = new Quaternion { w = 1 };

        // In degrees, turned about z, then x, then y, as the engine reads them.
        public Vector3 eulerAngles
        {
            get
            {
                float ex = MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1));
                float ey = MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
                float ez = MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
                return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
            }
            set
            {
                float cx = MathF.Cos(value.x * MathF.PI / 360), sx = MathF.Sin(value.x * MathF.PI / 360);
                float cy = MathF.Cos(value.y * MathF.PI / 360), sy = MathF.Sin(value.y * MathF.PI / 360);
                float cz = MathF.Cos(value.z * MathF.PI / 360), sz = MathF.Sin(value.z * MathF.PI / 360);
                x = cy * sx * cz + sy * cx * sz;
                y = sy * cx * cz - cy * sx * sz;
                z = cy * cx * sz - sy * sx * cz;
                w = cy * cx * cz + sy * sx * sz;
            }
        }

        static float Degrees(float radians)
        {
            float degrees = radians * 180 / MathF.PI;
            return degrees < 0 ? degrees + 360 : degrees;
        }
    }

    public static class PlayerPrefs
    {
        public static SortedDictionary<string, object> values = new SortedDictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        public static HashSet<string> held = new HashSet<string>();
        public static HashSet<string> down = new HashSet<string>();
        public static Touch[] touches = new Touch[0];

        public static bool GetKey(string name) => held.Contains(name);
        public static bool GetButtonDown(string name) => down.Contains(name);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed, unlike Unity, which reports the real screen.
        /// </summary>
        public static int width = 1080;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
        /// <summary>
        /// Prints the address, where Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }
}
