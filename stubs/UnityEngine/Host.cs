/*
 * Stand-in for the part of the Unity engine that runs a scene: the frame loop (fixed steps,
 * Start, Update, coroutines, invokes, Destroy, scene loads), Instantiate and the lifecycle calls.
 * Tests and the example are the host: they build a scene's objects in code and call Frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>
    /// Every part of a frame works on shared static state: the objects list, the doomed list and
    /// the clocks, all of which Reset empties. Each Frame first advances now and the fixed clock by
    /// the scaled length. It then runs the fixed steps, the due Destroys, Start for behaviours not
    /// yet started, Update, and the coroutines and repeating invokes. Due Destroys run once more,
    /// and a pending scene load then removes every object before SceneManager is told.
    /// </summary>
    public static class Host
    {
        internal sealed class Repeat
        {
            internal string method;
            internal double next;
            internal float rate;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<(Object target, double time)> doomed = new List<(Object, double)>();
        internal static double now;
        internal static int frame;
        private static double fixedClock;
        internal static string sceneToLoad;

        /// <summary>The objects of the running scene, for the host to look at.</summary>
        public static IReadOnlyList<GameObject> Objects
        {
            get { return objects; }
        }

        /// <summary>Empties the scene and the clocks and input, and names the active scene.</summary>
        public static void Reset(string sceneName)
        {
            objects.Clear();
            doomed.Clear();
            now = fixedClock = 0;
            frame = 0;
            sceneToLoad = null;
            Time.timeScale = 1f;
            Time.deltaTime = 0f;
            Input.Clear();
            Input.heldKeys.Clear();
            Input.acceleration = Vector3.zero;
            SceneManagement.SceneManager.Reset(sceneName);
        }

        /// <summary>An object that Instantiate can copy but that is not in the scene.</summary>
        public static GameObject Prefab(string name)
        {
            return new GameObject(name, false);
        }

        /// <summary>Hands over a trigger contact between two objects, as the physics would.</summary>
        public static void Contact(GameObject a, GameObject b)
        {
            // Unity sends OnTriggerEnter only when a Rigidbody is involved and one collider is a
            // trigger; this sends it to both objects whatever colliders or bodies they have.
            a.SendMessage("OnTriggerEnter", b.GetComponent<Collider>());
            b.SendMessage("OnTriggerEnter", a.GetComponent<Collider>());
        }

        /// <summary>Runs frames of the given length for the given number of seconds.</summary>
        public static void Run(float seconds, float frameLength = 0.02f)
        {
            for (int i = (int)Math.Round(seconds / frameLength); i > 0; i--)
            {
                Frame(frameLength);
            }
        }

        /// <summary>Runs one frame of the given length.</summary>
        public static void Frame(float seconds = 0.02f)
        {
            frame++;
            float scaled = seconds * Time.timeScale;
            now += scaled;
            fixedClock += scaled;
            while (fixedClock >= Time.fixedDeltaTime - 1e-6)
            {
                fixedClock -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                FixedStep();
            }
            DestroyDue();
            Time.deltaTime = scaled;

            foreach (Behaviour behaviour in Behaviours())
            {
                if (!behaviour.started && behaviour.running)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (Behaviour behaviour in Behaviours())
            {
                if (behaviour.started && behaviour.running)
                {
                    Call(behaviour, "Update");
                }
            }
            foreach (MonoBehaviour script in Behaviours().OfType<MonoBehaviour>())
            {
                foreach (Coroutine coroutine in script.coroutines.ToArray())
                {
                    if (script.coroutines.Contains(coroutine) && frame >= coroutine.resumeFrame && now >= coroutine.resumeTime - 1e-6)
                    {
                        Resume(script, coroutine);
                    }
                }
                foreach (Repeat repeat in script.invokes.ToArray())
                {
                    while (script.invokes.Contains(repeat) && script.gameObject.live && now >= repeat.next - 1e-6)
                    {
                        repeat.next += repeat.rate;
                        Call(script, repeat.method);
                    }
                }
            }
            DestroyDue();
            if (sceneToLoad != null)
            {
                string scene = sceneToLoad;
                sceneToLoad = null;
                foreach (GameObject gameObject in objects.ToArray())
                {
                    Remove(gameObject);
                }
                doomed.Clear();
                SceneManagement.SceneManager.Loaded(scene);
            }
            Input.Clear();
        }

        /// <summary>
        /// Carries out the Destroys that are due: after the physics step, where the host hands
        /// over contacts, and at the end of the frame.
        /// </summary>
        private static void DestroyDue()
        {
            foreach (var due in doomed.Where(d => d.time <= now + 1e-6).ToArray())
            {
                doomed.Remove(due);
                Remove(due.target);
            }
        }

        private static void FixedStep()
        {
            foreach (GameObject gameObject in objects.Where(o => o.live).ToArray())
            {
                gameObject.GetComponent<Rigidbody>()?.Step(Time.fixedDeltaTime);
            }
            foreach (Behaviour behaviour in Behaviours())
            {
                if (behaviour.started && behaviour.running)
                {
                    Call(behaviour, "FixedUpdate");
                }
            }
        }

        private static Behaviour[] Behaviours()
        {
            return objects.Where(o => o.live).SelectMany(o => o.components.OfType<Behaviour>()).ToArray();
        }

        internal static void Resume(MonoBehaviour script, Coroutine coroutine)
        {
            bool more;
            try
            {
                more = coroutine.routine.MoveNext();
            }
            catch
            {
                script.coroutines.Remove(coroutine);
                // A coroutine that throws is dropped, and the exception reaches the caller of
                // Frame, as at Call.
                throw;
            }
            if (!more)
            {
                script.coroutines.Remove(coroutine);
                return;
            }
            coroutine.resumeFrame = frame + 1;
            // Only WaitForSeconds delays by time; any other yielded value, a Coroutine among them,
            // resumes in the next frame's coroutine pass, whereas Unity waits for a yielded
            // Coroutine to finish.
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            coroutine.resumeTime = now + (wait == null ? 0 : wait.seconds);
        }

        /// <summary>Brings a component into the running scene, or takes it out.</summary>
        internal static void SetLive(Component component, bool live)
        {
            Behaviour behaviour = component as Behaviour;
            if (live)
            {
                component.OnLive();
            }
            else if (component is MonoBehaviour script)
            {
                script.coroutines.Clear();
                script.invokes.Clear();
            }
            if (behaviour != null && behaviour.enabled)
            {
                Call(behaviour, live ? "OnEnable" : "OnDisable");
            }
        }

        internal static void Destroy(Object target, float seconds)
        {
            if (target != null)
            {
                doomed.Add((target, now + seconds));
            }
        }

        private static void Remove(Object target)
        {
            if (target.destroyed)
            {
                return;
            }
            GameObject gameObject = target as GameObject;
            Component[] components = gameObject != null ? gameObject.components.ToArray() : new[] { (Component)target };
            foreach (Component component in components)
            {
                if (component.gameObject.live)
                {
                    SetLive(component, false);
                }
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
            if (gameObject != null)
            {
                gameObject.destroyed = true;
                objects.Remove(gameObject);
            }
        }

        internal static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = new GameObject(source.name + "(Clone)", false) { tag = source.tag, active = source.active };
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.components.Skip(1))
            {
                Component clone = (Component)Activator.CreateInstance(component.GetType());
                clone.gameObject = copy;
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (Component component in source.components)
            {
                CopyFields(component, map[component], map);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.inScene = true;
            objects.Add(copy);
            if (copy.active)
            {
                foreach (Component component in copy.components.ToArray())
                {
                    SetLive(component, true);
                }
            }
            return (T)map[original];
        }

        /// <summary>
        /// Copies what Unity would serialize: public fields and those marked SerializeField. A
        /// reference to the original object or one of its components points at the copy's.
        /// </summary>
        private static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type type = from.GetType(); type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsInitOnly)
                    {
                        field.SetValue(to, MapValue(field.GetValue(from), map));
                    }
                }
            }
        }

        private static object MapValue(object value, Dictionary<object, object> map)
        {
            if (value is Object[] array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(MapValue(array[i], map), i);
                }
                return copy;
            }
            return value != null && map.TryGetValue(value, out object mapped) ? mapped : value;
        }

        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Calls a script's method by name, whatever its access, as Unity does.</summary>
        internal static object Call(object target, string name, params object[] args)
        {
            var key = (target.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type type = target.GetType(); method == null && type != null; type = type.BaseType)
                {
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                }
                methods[key] = method;
            }
            try
            {
                return method?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                // An exception from a script's method reaches the caller of Frame with its own
                // stack trace and skips the rest of that frame, whereas Unity logs it and goes on
                // with the other scripts.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }
}
