// Stand-in for the Unity engine's player loop and scene manager (UnityEngine.SceneManagement): one frame is one
// 0.02 s physics step scaled by Time.timeScale; scenes are built by the code the start hands in.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float step = 0.02f;
        public static List<GameObject> objects = new List<GameObject>();
        public static bool quit;
        internal static HashSet<GameObject> destroyed = new HashSet<GameObject>();
        internal static List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();

        public static List<GameObject> Live()
        {
            return objects.FindAll(o => o.activeInHierarchy);
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (GameObject go in Live())
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour b)
                    {
                        all.Add(b);
                    }
                }
            }
            return all;
        }

        // Sends the message to each started behaviour that is still enabled on a live object when its turn comes.
        static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in Behaviours().FindAll(b => b.started))
            {
                if (b.enabled && b.gameObject.activeInHierarchy)
                {
                    Send(b, message);
                }
            }
        }

        public static void Frame(Action onUpdate = null)
        {
            StartNew();
            // Time scale shrinks this one physics step. In Unity the fixed step stays 0.02 s of
            // game time, and a lower time scale runs fewer fixed steps per frame instead.
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            if (Time.timeScale > 0)
            {
                Broadcast("FixedUpdate");
                Physics.Step(Time.deltaTime);
            }
            onUpdate?.Invoke();
            Broadcast("Update");
            foreach (var call in invokes.FindAll(i => i.due <= Time.time))
            {
                invokes.Remove(call);
                Send(call.target, call.method);
            }
            foreach (GameObject go in destroyed)
            {
                Remove(go);
            }
            destroyed.Clear();
            LoadPending();
        }

        static void Remove(GameObject go)
        {
            objects.Remove(go);
            go.transform.parent?.children.Remove(go.transform);
            foreach (Transform child in go.transform.children.ToArray())
            {
                Remove(child.gameObject);
            }
        }

        public static bool LoadPending()
        {
            Scene scene = SceneManager.pending;
            if (scene == null)
            {
                return false;
            }
            SceneManager.pending = null;
            objects.Clear();
            invokes.Clear();
            SceneManager.active = scene;
            scene.build();
            StartNew();
            return true;
        }

        static void StartNew()
        {
            List<MonoBehaviour> fresh = Behaviours().FindAll(b => !b.started);
            foreach (MonoBehaviour b in fresh.FindAll(b => !b.awoken))
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            foreach (MonoBehaviour b in fresh.FindAll(b => b.enabled))
            {
                b.started = true;
                Send(b, "Start");
            }
        }

        // Messages are found by name, private ones too; an exception is printed and the loop goes on.
        internal static void Send(MonoBehaviour b, string message, object arg = null)
        {
            MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException.GetType().Name + " in " + b.GetType().Name + "." + message + ": " + e.InnerException.Message);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// A class here, so GetActiveScene gives null before any load; in Unity, Scene is a struct and
    /// never null.
    /// </summary>
    public class Scene
    {
        public string name;
        public int buildIndex;
        internal Action build;
    }

    public static class SceneManager
    {
        static List<Scene> scenes = new List<Scene>();
        internal static Scene active, pending;

        public static void AddScene(string name, Action build)
        {
            scenes.Add(new Scene { name = name, buildIndex = scenes.Count, build = build });
        }

        public static void LoadScene(string sceneName)
        {
            Ask(scenes.Find(s => s.name == sceneName), sceneName);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Ask(sceneBuildIndex >= 0 && sceneBuildIndex < scenes.Count ? scenes[sceneBuildIndex] : null, "#" + sceneBuildIndex);
        }

        static void Ask(Scene scene, string asked)
        {
            if (scene == null)
            {
                Debug.Log("Scene '" + asked + "' is not in the build");
            }
            pending = scene ?? pending;
        }

        public static Scene GetActiveScene()
        {
            return active;
        }
    }
}
