// Stand-in for Unity's UnityEngine.AndroidJavaObject: a handle on a Java object of the device bridge;
// every call is printed with its arguments through Debug.Log and does nothing else.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        private readonly string mClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            mClassName = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Print("Call", methodName, args);
        }

        /// <summary>Prints the call; returns a new AndroidJavaObject of the same class for T = AndroidJavaObject, default(T) otherwise.</summary>
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            Print("CallStatic", methodName, args);
            if (typeof(ReturnType) == typeof(AndroidJavaObject))
            {
                return (ReturnType)(object)new AndroidJavaObject(mClassName);
            }
            return default(ReturnType);
        }

        public void Dispose()
        {
        }

        private void Print(string kind, string methodName, object[] args)
        {
            string line = GetType().Name + " " + mClassName + "." + kind + " " + methodName;
            if (args != null && args.Length > 0)
            {
                line += " " + string.Join(", ", args.Select(a => a == null ? "null" : a.ToString()));
            }
            Debug.Log(line);
        }
    }
}
