// Stand-in for the Unity engine, which is not on these machines: the engine's own frame loop.
// Engine is the stand-in's own class, not Unity's API; the host and the tests run frames with it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string methodName, float time)> invokes =
            new List<(MonoBehaviour, string, float)>();

        /// <summary>
        /// Runs one frame: Start for the components not started yet, Update for those of active
        /// objects, then each Invoke whose time has come. Objects made during the frame join the next.
        /// </summary>
        public static void RunFrame(float deltaTime)
        {
            Time.time += deltaTime;
            List<MonoBehaviour> behaviours = objects.Where(o => o.activeSelf)
                .SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started).ToList())
            {
                if (behaviour.gameObject.activeSelf && !behaviour.gameObject.destroyed)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.gameObject.activeSelf && !behaviour.gameObject.destroyed)
                {
                    behaviour.Call("Update");
                }
            }
            foreach (var due in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(due);
                if (!due.target.gameObject.destroyed)
                {
                    due.target.Call(due.methodName);
                }
            }
        }

        /// <summary>Back to a machine that has loaded nothing: for tests, which share this static state.</summary>
        public static void Reset()
        {
            Unload();
            invokes.Clear();
            Time.time = 0;
            PlayerPrefs.DeleteAll();
            SceneManager.Reset();
            Application.Reset();
        }

        /// <summary>Destroys the scene's objects: OnDestroy runs on each component that has woken.</summary>
        internal static void Unload()
        {
            List<GameObject> unloaded = objects.ToList();
            objects.Clear();
            unloaded.ForEach(o => o.destroyed = true);
            foreach (MonoBehaviour behaviour in unloaded.SelectMany(o => o.components.OfType<MonoBehaviour>()))
            {
                if (behaviour.awake)
                {
                    behaviour.Call("OnDestroy");
                }
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
    }
}
