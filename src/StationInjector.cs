using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds one registered object per type, so scripts can find each other.
/// </summary>
public class StationInjector
{
    public static readonly StationInjector the = new StationInjector();

    private readonly Dictionary<System.Type, object> objects = new Dictionary<System.Type, object>();

    public void SetObject<T>(T instance)
    {
        objects[typeof(T)] = instance;
    }

    /// <summary>
    /// The registered object, or null.
    /// </summary>
    public T InjectInstance<T>() where T : class
    {
        objects.TryGetValue(typeof(T), out object _instance);
        return _instance as T;
    }

    /// <summary>
    /// Unregisters the type; with destroyObject, a component's GameObject is destroyed too.
    /// </summary>
    public void RemoveObject<T>(bool destroyObject = true)
    {
        if (objects.TryGetValue(typeof(T), out object _instance))
        {
            objects.Remove(typeof(T));
            if (destroyObject && _instance is Component _component)
            {
                Object.Destroy(_component.gameObject);
            }
        }
    }
}
