// Stand-in for Unity's Entities package: a world of entities, each a set of components (data
// structs and managed objects such as a Transform), and queries over them in creation order.
using System;
using System.Collections.Generic;
using System.Linq;
using Unity.Collections;

namespace Unity.Entities
{
    public interface IComponentData
    {
    }

    public readonly record struct Entity(int Index)
    {
        public static readonly Entity Null = default;
    }

    public class World
    {
        public static World DefaultGameObjectInjectionWorld { get; internal set; } = new World();

        public EntityManager EntityManager { get; } = new EntityManager();
    }

    public class EntityManager
    {
        private readonly List<(Entity Entity, Dictionary<Type, object> Components)> entities =
            new List<(Entity, Dictionary<Type, object>)>();

        public Entity CreateEntity()
        {
            var entity = new Entity(entities.Count + 1);
            entities.Add((entity, new Dictionary<Type, object>()));
            return entity;
        }

        public void AddComponentData<T>(Entity entity, T componentData) where T : struct, IComponentData
        {
            ComponentsOf(entity)[typeof(T)] = componentData;
        }

        // Attaches a managed component, such as the Transform that stands for the entity in the scene.
        public void AddComponentObject(Entity entity, object componentData)
        {
            ComponentsOf(entity)[componentData.GetType()] = componentData;
        }

        public void RemoveComponent<T>(Entity entity)
        {
            ComponentsOf(entity).Remove(typeof(T));
        }

        public EntityQuery CreateEntityQuery(params ComponentType[] requiredComponents)
        {
            return new EntityQuery(this, requiredComponents);
        }

        internal IEnumerable<(Entity Entity, Dictionary<Type, object> Components)> Matching(ComponentType[] types)
        {
            // Matches come in creation order in this stub; Unity returns them chunk by chunk, so
            // the order can differ across archetypes.
            return entities.Where(e => types.All(t => e.Components.ContainsKey(t.Type) != t.Excluded));
        }

        private Dictionary<Type, object> ComponentsOf(Entity entity)
        {
            return entities.Single(e => e.Entity == entity).Components;
        }
    }

    public struct ComponentType
    {
        /// <summary>
        /// Only the type and exclusion are kept here; Unity's ComponentType also records read-only
        /// or read-write access, which this stub drops.
        /// </summary>
        internal Type Type;
        internal bool Excluded;

        // The entity must have the component.
        public static ComponentType ReadOnly<T>() => new ComponentType { Type = typeof(T) };

        // The entity must not have the component.
        public static ComponentType Exclude<T>() => new ComponentType { Type = typeof(T), Excluded = true };
    }

    public class EntityQuery
    {
        private readonly EntityManager entityManager;
        private readonly ComponentType[] types;

        internal EntityQuery(EntityManager entityManager, ComponentType[] types)
        {
            this.entityManager = entityManager;
            this.types = types;
        }

        public int CalculateEntityCount()
        {
            return entityManager.Matching(types).Count();
        }

        public NativeArray<T> ToComponentDataArray<T>(Allocator allocator) where T : struct, IComponentData
        {
            return new NativeArray<T>(ComponentsOfType<object>(typeof(T)).Cast<T>().ToArray(), allocator);
        }

        public NativeArray<Entity> ToEntityArray(Allocator allocator)
        {
            return new NativeArray<Entity>(entityManager.Matching(types).Select(e => e.Entity).ToArray(), allocator);
        }

        public T[] ToComponentArray<T>() where T : class
        {
            return ComponentsOfType<T>(typeof(T));
        }

        private T[] ComponentsOfType<T>(Type type)
        {
            return entityManager.Matching(types).Select(e => (T)e.Components[type]).ToArray();
        }
    }
}
