// Stand-in for the Unity engine: its host side, what the start and the tests call to play the
// part of the player loop. It holds the current scene's objects, loads registered scenes and runs
// frames: Awake when a component is added, Start once before the first Update (a Start that
// returns IEnumerator runs as a coroutine resumed once a frame), Update every frame while enabled,
// even in the frame that destroys the behaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Unity.Entities;

namespace UnityEngine
{
    public static class EngineHost
    {
        private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly List<(MonoBehaviour Owner, IEnumerator Routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();

        public static string ActiveScene { get; private set; }

        // A scene's content is code that creates its objects; LoadScene runs it.
        public static void RegisterScene(string sceneName, Action createContent)
        {
            scenes[sceneName] = createContent;
        }

        // Fills a serialized field as the engine does from scene data.
        public static void SetField(object target, string fieldName, object value)
        {
            target.GetType().GetField(fieldName, AnyInstance).SetValue(target, value);
        }

        public static void RunFrames(int count = 1)
        {
            for (var frame = 0; frame < count; frame++)
            {
                var resumed = coroutines.ToList();
                var behaviours = objects.Where(o => o.activeInHierarchy)
                    .SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

                foreach (var behaviour in behaviours.Where(b => !b.started && !b.destroyed))
                {
                    behaviour.started = true;
                    if (Call(behaviour, "Start") is IEnumerator routine && routine.MoveNext())
                    {
                        coroutines.Add((behaviour, routine));
                    }
                }

                foreach (var behaviour in behaviours.Where(b => b.enabled))
                {
                    Call(behaviour, "Update");
                }

                foreach (var coroutine in resumed)
                {
                    if (coroutine.Owner.destroyed || !coroutine.Routine.MoveNext())
                    {
                        coroutines.Remove(coroutine);
                    }
                }

                objects.RemoveAll(o => o.destroyed);
                foreach (var gameObject in objects)
                {
                    gameObject.components.RemoveAll(c => c.destroyed);
                }

                Time.time += Time.deltaTime;
            }
        }

        // Empties the scene, the registered scenes, the entity world and game time.
        public static void Reset()
        {
            objects.ForEach(o => o.destroyed = true);
            objects.Clear();
            scenes.Clear();
            coroutines.Clear();
            ActiveScene = null;
            Time.time = 0f;
            World.DefaultGameObjectInjectionWorld = new World();
        }

        internal static void LoadScene(string sceneName)
        {
            if (!scenes.TryGetValue(sceneName, out var createContent))
            {
                throw new ArgumentException($"No scene named '{sceneName}' is registered.", nameof(sceneName));
            }

            foreach (var gameObject in objects)
            {
                Destroy(gameObject);
            }

            objects.Clear();
            World.DefaultGameObjectInjectionWorld = new World();
            ActiveScene = sceneName;
            createContent();
        }

        internal static void Add(GameObject gameObject)
        {
            objects.Add(gameObject);
        }

        internal static void Awake(Component component)
        {
            Call(component, "Awake");
        }

        internal static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                gameObject.components.ForEach(c => c.destroyed = true);
            }
        }

        internal static T[] Components<T>(bool includeInactive) where T : Object
        {
            return objects.Where(o => includeInactive || o.activeInHierarchy)
                .SelectMany(o => o.components).OfType<T>().ToArray();
        }

        private static object Call(object target, string method)
        {
            return target.GetType().GetMethod(method, AnyInstance, Type.EmptyTypes)?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
