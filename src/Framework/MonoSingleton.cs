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
            if (instance == null)
            {
                instance = (T)this;
                return;
            }

            throw new InvalidOperationException("This is a singleton, type is " + typeof(T) + ".");
        }

        public virtual void OnDestroy()
        {
            // Only the instance that holds the slot clears it, so a rejected second one leaves it.
            if (instance == this)
            {
                instance = null;
            }
        }
    }
}
