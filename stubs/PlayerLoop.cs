// Stand-in for the Unity player's loop, for the host's part only (the example, tests): it holds the
// live objects and runs one frame at a time: Start, Update, coroutines, tweens, then the destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        private class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public float resumeTime;
        }

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Dictionary<GameObject, float> pendingDestroys = new Dictionary<GameObject, float>();
        private static KeyCode? nextKey;
        internal static KeyCode? keyDown;
        // While a prefab is built, Awake waits until all of its fields are set.
        internal static List<Component> deferredAwakes;

        public static float time { get; private set; }

        /// <summary>
        /// The live objects, oldest first.
        /// </summary>
        public static IReadOnlyList<GameObject> Objects
        {
            get { return objects; }
        }

        /// <summary>
        /// The key is down in the next frame.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            nextKey = key;
        }

        /// <summary>
        /// Runs one frame in which the given game time passes.
        /// </summary>
        public static void Frame(float seconds)
        {
            time += seconds;
            keyDown = nextKey;
            nextKey = null;
            // Start runs before a behaviour's first Update; one made during this frame starts in the next.
            foreach (MonoBehaviour behaviour in ActiveBehaviours())
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            // Only Start and Update are sent in a frame; OnEnable, OnDisable, LateUpdate and
            // FixedUpdate, which Unity also calls, are never sent here.
            foreach (MonoBehaviour behaviour in ActiveBehaviours())
            {
                if (behaviour.started && !behaviour.destroyed)
                {
                    Send(behaviour, "Update");
                }
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.owner.destroyed)
                {
                    coroutines.Remove(coroutine);
                }
                else if (coroutine.owner.gameObject.activeInHierarchy && time >= coroutine.resumeTime)
                {
                    Step(coroutine);
                }
            }
            LeanTween.Update(seconds);
            keyDown = null;
            foreach (KeyValuePair<GameObject, float> pending in new List<KeyValuePair<GameObject, float>>(pendingDestroys))
            {
                if (time >= pending.Value)
                {
                    pendingDestroys.Remove(pending.Key);
                    DestroyNow(pending.Key);
                }
            }
        }

        private static List<MonoBehaviour> ActiveBehaviours()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject gameObject in objects)
            {
                if (gameObject.activeInHierarchy)
                {
                    behaviours.AddRange(Array.FindAll(gameObject.GetComponents<MonoBehaviour>(), behaviour => behaviour.enabled));
                }
            }
            return behaviours;
        }

        internal static void Register(GameObject gameObject)
        {
            objects.Add(gameObject);
        }

        internal static void Awake(Component component)
        {
            if (deferredAwakes != null)
            {
                deferredAwakes.Add(component);
            }
            else
            {
                Send(component, "Awake");
            }
        }

        // The messages are private methods found by name, as Unity finds them.
        internal static void Send(Component component, string message)
        {
            MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            // The result is dropped, so a message method written as an IEnumerator, such as a
            // Start that Unity would run as a coroutine, runs none of its body here.
            method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Step(coroutine);
        }

        private static void Step(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                coroutines.Remove(coroutine);
                return;
            }
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            // Only a WaitForSeconds delays the routine; any other yielded value, null included,
            // resumes it in the next frame.
            coroutine.resumeTime = time + (wait != null ? wait.seconds : 0f);
        }

        internal static void DestroyLater(GameObject gameObject, float delay)
        {
            if (!gameObject.destroyed && !pendingDestroys.ContainsKey(gameObject))
            {
                pendingDestroys[gameObject] = time + delay;
            }
        }

        // A destroyed object takes its children with it; OnDestroy runs once.
        private static void DestroyNow(GameObject gameObject)
        {
            if (gameObject.destroyed)
            {
                return;
            }
            for (int i = gameObject.transform.childCount - 1; i >= 0; i--)
            {
                DestroyNow(gameObject.transform.GetChild(i).gameObject);
            }
            foreach (MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>())
            {
                Send(behaviour, "OnDestroy");
            }
            gameObject.destroyed = true;
            foreach (Component component in gameObject.GetComponents<Component>())
            {
                component.destroyed = true;
            }
            gameObject.transform.SetParent(null);
            objects.Remove(gameObject);
        }

        internal static void DestroyAll()
        {
            foreach (GameObject gameObject in objects.ToArray())
            {
                DestroyNow(gameObject);
            }
            pendingDestroys.Clear();
            coroutines.Clear();
        }
    }
}
