// Stand-in for the Unity engine: the player loop. It sends the lifecycle messages, runs the
// coroutines and calls animation events; the host calls RunFrame. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> scene = new List<GameObject>();

        internal static List<Coroutine> coroutines = new List<Coroutine>();

        internal static List<(double time, Animator animator, string function)> events = new List<(double, Animator, string)>();

        /// <summary>
        /// False while the host builds a scene, so that no message is sent before it is loaded.
        /// </summary>
        internal static bool loaded;

        internal static double now;

        /// <summary>
        /// Starts what has not started, updates every active behaviour, then resumes the coroutines
        /// and calls the animation events that are due. The touches last this one frame.
        /// </summary>
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            now += deltaTime;
            List<MonoBehaviour> behaviours = Running().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                if (IsRunning(behaviour))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.started))
            {
                if (IsRunning(behaviour))
                {
                    Send(behaviour, "Update");
                }
            }
            foreach (Coroutine coroutine in coroutines.Where(c => c.resumeAt <= now + 1e-6).ToList())
            {
                if (coroutines.Contains(coroutine))
                {
                    Step(coroutine);
                }
            }
            foreach ((double time, Animator animator, string function) animationEvent in events.Where(e => e.time <= now + 1e-6).ToList())
            {
                events.Remove(animationEvent);
                if (!animationEvent.animator.gameObject.destroyed && animationEvent.animator.gameObject.activeInHierarchy)
                {
                    foreach (MonoBehaviour behaviour in animationEvent.animator.gameObject.components.OfType<MonoBehaviour>().ToList())
                    {
                        Send(behaviour, animationEvent.function);
                    }
                }
            }
            Input.touches = new Touch[0];
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            return scene.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(IsRunning);
        }

        static bool IsRunning(MonoBehaviour behaviour)
        {
            return behaviour.live && behaviour.enabled && !behaviour.gameObject.destroyed && behaviour.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Calls a message by name, private ones too, if the behaviour has it.
        /// </summary>
        internal static void Send(MonoBehaviour behaviour, string message)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        /// <summary>
        /// Wakes every behaviour below the object that has become active: Awake the first time,
        /// OnEnable on each activation.
        /// </summary>
        internal static void Activate(GameObject gameObject)
        {
            if (!loaded || gameObject.destroyed || !gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().Where(b => !b.live).ToList())
            {
                behaviour.live = true;
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Send(behaviour, "Awake");
                }
                if (behaviour.enabled)
                {
                    Send(behaviour, "OnEnable");
                }
            }
            foreach (RectTransform child in gameObject.GetComponent<RectTransform>().children.ToList())
            {
                Activate(child.gameObject);
            }
        }

        /// <summary>
        /// Ends the coroutines below an object that is no longer active.
        /// </summary>
        internal static void Deactivate(GameObject gameObject)
        {
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>())
            {
                behaviour.live = false;
                coroutines.RemoveAll(c => c.owner == behaviour);
            }
            foreach (RectTransform child in gameObject.GetComponent<RectTransform>().children)
            {
                Deactivate(child.gameObject);
            }
        }

        internal static void Remove(GameObject gameObject)
        {
            Deactivate(gameObject);
            Forget(gameObject);
        }

        static void Forget(GameObject gameObject)
        {
            gameObject.destroyed = true;
            scene.Remove(gameObject);
            events.RemoveAll(e => e.animator.gameObject == gameObject);
            foreach (RectTransform child in gameObject.GetComponent<RectTransform>().children)
            {
                Forget(child.gameObject);
            }
        }

        /// <summary>
        /// Ends every scene object and builds the scene again; then every active behaviour wakes.
        /// </summary>
        internal static void Load(Action build)
        {
            foreach (GameObject gameObject in scene)
            {
                gameObject.destroyed = true;
            }
            scene.Clear();
            coroutines.Clear();
            events.Clear();
            loaded = false;
            build();
            loaded = true;
            foreach (GameObject gameObject in scene.Where(o => o.GetComponent<RectTransform>().parent == null).ToList())
            {
                Activate(gameObject);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, string methodName, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, methodName = methodName, routine = routine };
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        static void Step(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                coroutines.Remove(coroutine);
            }
            else
            {
                coroutine.resumeAt = now + (coroutine.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
            }
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal IEnumerator routine;
        internal double resumeAt;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Plays no clip: the scene gives each trigger, or bool turning true, its animation events as
    /// (seconds, function name), and each is called on the object's behaviours when its time comes.
    /// </summary>
    public class Animator : Component
    {
        public Dictionary<string, (float seconds, string function)[]> clips = new Dictionary<string, (float, string)[]>();

        [NonSerialized]
        HashSet<string> bools = new HashSet<string>();

        public void SetTrigger(string name)
        {
            if (clips.TryGetValue(name, out (float seconds, string function)[] clip))
            {
                foreach ((float seconds, string function) animationEvent in clip)
                {
                    Engine.events.Add((Engine.now + animationEvent.seconds, this, animationEvent.function));
                }
            }
        }

        public void SetBool(string name, bool value)
        {
            if (value && bools.Add(name))
            {
                SetTrigger(name);
            }
            else if (!value)
            {
                bools.Remove(name);
            }
        }
    }
}
