// Stand-in for the Unity engine's Android bridge (UnityEngine.AndroidJavaObject, AndroidJavaClass):
// there is no device. Every new/Call/CallStatic/Get/GetStatic is recorded in `calls`; values come
// from `answers` keyed by method or field name (an Action<object[]> there is invoked with the call's
// arguments); without an answer an AndroidJavaObject result is a new object named after the member,
// any other result default(T).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public class CallRecord
        {
            public string className;
            public string method;
            public object[] args;

            public override string ToString()
            {
                return className + "." + method + "(" + string.Join(", ", args) + ")";
            }
        }

        public static readonly List<CallRecord> calls = new List<CallRecord>();
        public static readonly Dictionary<string, object> answers = new Dictionary<string, object>();

        private readonly string _className;

        public AndroidJavaObject(string className, params object[] args)
        {
            _className = className;
            Record("new", args);
        }

        private AndroidJavaObject(string className, bool unrecorded)
        {
            _className = className;
        }

        private void Record(string method, object[] args)
        {
            calls.Add(new CallRecord { className = _className, method = method, args = args ?? new object[0] });
        }

        private T Answer<T>(string name, object[] args)
        {
            Record(name, args);
            if (answers.TryGetValue(name, out object value))
            {
                if (value is Action<object[]> fill)
                {
                    fill(args);
                    return default(T);
                }
                if (value is T t)
                {
                    return t;
                }
                return (T)Convert.ChangeType(value, typeof(T));
            }
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject(name, true);
            }
            return default(T);
        }

        public void Call(string methodName, params object[] args)
        {
            Answer<object>(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Answer<T>(methodName, args);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Answer<object>(methodName, args);
        }

        public T Get<T>(string fieldName)
        {
            return Answer<T>(fieldName, new object[0]);
        }

        public T GetStatic<T>(string fieldName)
        {
            return Answer<T>(fieldName, new object[0]);
        }

        /// <summary>
        /// Nothing is released here, unlike Unity, which frees the Java reference the object holds.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        /// <summary>
        /// A "new" call is recorded as for an object, unlike Unity, where AndroidJavaClass only
        /// looks the Java class up and creates no instance.
        /// </summary>
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
