using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Service dictionary controller.
/// This controller is used for fast communication between scripts.
/// Registrere all needed scripts into this dictionary and resolve them by typeof() function.
/// </summary>
public class PersistentPool : MonoBehaviour
{

    /// <summary>
    /// Singleton instance for PersistentPool.
    /// </summary>
    public static PersistentPool s_Instance;

    /// <summary>
    /// Static, so registrations outlive scenes and this component. A destroyed object stays
    /// registered until it is replaced.
    /// </summary>
    private static readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

    void Awake()
    {
        if (!s_Instance)
        {
            s_Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Register class type.
    /// </summary>
    /// <typeparam name="T">Resolved script type name. NOTE: class and script must have the same name.</typeparam>
    /// <param name="obj">Wanted object.</param>
    public static void Register<T>(object obj)
    {
        // Keyed by T, not by the object's runtime type. A second registration overwrites the
        // first.
        services[typeof(T)] = obj;
    }

    /// <summary>
    /// Resolve class type.
    /// </summary>
    /// <typeparam name="T">Script type name. NOTE: class and script must have the same name.</typeparam>
    /// <returns>Registered script.</returns>
    public static T Resolve<T>()
    {
        // Throws KeyNotFoundException when T was never registered, and InvalidCastException when
        // the stored object is not a T.
        return (T)services[typeof(T)];
    }

    /// <summary>
    /// Checks whether wanted type is registered.
    /// </summary>
    /// <typeparam name="T">Script type name. NOTE: class and script must have the same name.</typeparam>
    /// <returns>Registration success.</returns>
    public static bool IsRegistred<T>()
    {
        return services.ContainsKey(typeof(T));
    }
}
