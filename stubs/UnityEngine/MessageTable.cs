// Part of the Unity stand-in's engine core (no Unity counterpart): finds the message methods of a
// script type by reflection (any visibility, on the class and its bases up to MonoBehaviour) and calls
// them, logging an exception as Unity's console would and carrying on.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal sealed class MessageTable
    {
        private const BindingFlags mLookup = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<Type, MessageTable> mTables = new Dictionary<Type, MessageTable>();

        private readonly Type mType;
        private readonly Dictionary<string, MethodInfo> mParameterless = new Dictionary<string, MethodInfo>();

        internal readonly MethodInfo Awake;
        internal readonly MethodInfo OnEnable;
        internal readonly MethodInfo Start;
        internal readonly MethodInfo FixedUpdate;
        internal readonly MethodInfo Update;
        internal readonly MethodInfo LateUpdate;
        internal readonly MethodInfo OnDisable;
        internal readonly MethodInfo OnDestroy;
        internal readonly MethodInfo OnApplicationQuit;
        internal readonly MethodInfo OnApplicationPause;

        private MessageTable(Type type)
        {
            mType = type;
            Awake = FindParameterless("Awake");
            OnEnable = FindParameterless("OnEnable");
            Start = FindParameterless("Start");
            FixedUpdate = FindParameterless("FixedUpdate");
            Update = FindParameterless("Update");
            LateUpdate = FindParameterless("LateUpdate");
            OnDisable = FindParameterless("OnDisable");
            OnDestroy = FindParameterless("OnDestroy");
            OnApplicationQuit = FindParameterless("OnApplicationQuit");
            OnApplicationPause = Find("OnApplicationPause", new[] { typeof(bool) });
        }

        internal static MessageTable For(Type type)
        {
            MessageTable table;
            if (!mTables.TryGetValue(type, out table))
            {
                table = new MessageTable(type);
                mTables[type] = table;
            }
            return table;
        }

        /// <summary>The parameterless instance method of that name (the overload Invoke picks), or null.</summary>
        internal MethodInfo FindParameterless(string name)
        {
            MethodInfo method;
            if (!mParameterless.TryGetValue(name, out method))
            {
                method = Find(name, Type.EmptyTypes);
                mParameterless[name] = method;
            }
            return method;
        }

        private MethodInfo Find(string name, Type[] parameters)
        {
            for (Type type = mType; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(name, mLookup, null, parameters, null);
                if (method != null)
                {
                    return method;
                }
            }
            return null;
        }

        /// <summary>The receiver SendMessage picks: a one-parameter method taking value, else a parameterless one.</summary>
        internal MethodInfo FindReceiver(string name, object value)
        {
            for (Type type = mType; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                foreach (MethodInfo method in type.GetMethods(mLookup))
                {
                    if (method.Name != name)
                    {
                        continue;
                    }
                    ParameterInfo[] parameters = method.GetParameters();
                    if (parameters.Length == 1 && (value == null ? !parameters[0].ParameterType.IsValueType : parameters[0].ParameterType.IsInstanceOfType(value)))
                    {
                        return method;
                    }
                }
            }
            return FindParameterless(name);
        }

        /// <summary>Calls method on target (nothing when method is null); an exception is logged, not thrown.</summary>
        internal static object Call(MonoBehaviour target, MethodInfo method, params object[] arguments)
        {
            if (method == null)
            {
                return null;
            }
            try
            {
                object[] passed = method.GetParameters().Length == 0 ? null : arguments;
                return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, passed, null);
            }
            catch (Exception exception)
            {
                Debug.LogException(exception);
                return null;
            }
        }
    }
}
