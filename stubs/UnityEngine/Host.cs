// Stand-in for the part of the Unity engine that runs a game: the loaded scene, its scene
// builders, and the frame loop. Only the host program (example/) calls it. Not Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> Scene = new List<GameObject>();
        internal static string pendingScene;
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static bool loading;

        /// <summary>The live objects of the loaded scene, in the order they were made.</summary>
        public static IReadOnlyList<GameObject> Objects => Scene;

        /// <summary>build makes the scene's objects and sets their fields, as a scene file would.</summary>
        public static void RegisterScene(string name, Action build) => builders[name] = build;

        /// <summary>Destroys the objects of the old scene, builds the new one, then runs its Awakes.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject old in Scene.ToArray())
                Object.Destroy(old);
            loading = true;
            try { builders[name](); }
            finally { loading = false; }
            foreach (GameObject made in Scene.ToArray())
                Wake(made);
        }

        public static void Click(Vector3 position)
        {
            Input.mousePosition = position;
            Input.mouseDown = true;
        }

        public static void Key(string name) => Input.key = name;

        /// <summary>
        /// One frame: every pending Start (also those of objects that a Start makes), the UI event,
        /// every active behaviour's Update; then the input is cleared and a scene asked for is loaded.
        /// </summary>
        public static void Frame(Action uiEvent = null)
        {
            try
            {
                RunStarts();
                uiEvent?.Invoke();
                foreach (MonoBehaviour b in Behaviours(b => b.started).Where(b => b && b.gameObject.activeInHierarchy))
                    b.Send("Update");
            }
            finally
            {
                Input.mouseDown = false;
                Input.key = null;
                string next = pendingScene;
                pendingScene = null;
                if (next != null) LoadScene(next);
            }
        }

        /// <summary>
        /// Runs every pending Start, also those of objects that a Start makes. The host calls it
        /// before it draws the screen, as the engine starts a loaded scene before its first render.
        /// </summary>
        public static void RunStarts()
        {
            for (List<MonoBehaviour> due; (due = Behaviours(b => !b.started)).Count > 0;)
                foreach (MonoBehaviour b in due.Where(b => b && !b.started && b.gameObject.activeInHierarchy))
                {
                    b.started = true;
                    b.Send("Start");
                }
        }

        private static List<MonoBehaviour> Behaviours(Func<MonoBehaviour, bool> which) =>
            Scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(which).ToList();

        /// <summary>Runs Awake, once, on each behaviour of g and its children that is active in the hierarchy.</summary>
        internal static void Wake(GameObject g)
        {
            if (loading || !g || !g.activeInHierarchy) return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToArray())
            {
                b.awoken = true;
                b.Send("Awake");
            }
            foreach (Transform child in g.transform.children.ToArray())
                Wake(child.gameObject);
        }
    }
}
