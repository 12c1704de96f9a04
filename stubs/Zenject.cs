// Stand-in for Zenject: a container of bound instances that fills [Inject] fields, private ones
// included; a field with nothing bound to its type throws.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Zenject
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class InjectAttribute : Attribute
    {
    }

    public class DiContainer
    {
        private readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

        public void BindInstance<T>(T instance)
        {
            instances[typeof(T)] = instance;
        }

        public void Inject(object target)
        {
            const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                foreach (var field in type.GetFields(Fields))
                {
                    if (!field.IsDefined(typeof(InjectAttribute)))
                    {
                        continue;
                    }

                    if (!instances.TryGetValue(field.FieldType, out var instance))
                    {
                        // Zenject reports a missing binding with a ZenjectException; this stub
                        // throws InvalidOperationException instead.
                        throw new InvalidOperationException($"Nothing is bound to {field.FieldType.Name} for {type.Name}.{field.Name}.");
                    }

                    field.SetValue(target, instance);
                }
            }
        }
    }
}
