using System;
using UnityEngine;

namespace Framework
{
    /// <summary>
    /// MonoBehaviour的单例模式。
    /// </summary>
    public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        public static T instance = null;

        public virtual void Awake()
        {
            // The first Awake claims the slot. A second instance of the same type throws.
            if (MonoSingleton<T>.instance == null)
            {
                MonoSingleton<T>.instance = (T) this;
                return;
            }

            throw new InvalidOperationException(("This is a singleton, type is " + typeof (T)) + ".");
        }

        public virtual void OnDestroy()
        {
            // Any destroyed instance clears the slot, including one that was rejected in Awake.
            MonoSingleton<T>.instance = null;
        }
    }
}
