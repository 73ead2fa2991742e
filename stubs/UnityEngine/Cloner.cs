// Part of the Unity stand-in's engine core (no Unity counterpart): Object.Instantiate. A GameObject
// (or a component's GameObject) is cloned with its children and components; the serialized state is
// copied: scripts' public and [SerializeField] fields of serializable types (as Unity serializes them:
// primitives, enums, strings, engine structs, Object references, [Serializable] classes, arrays and
// List<T> of those), engine components' public settable properties and their enabled flag. A
// reference to an object inside the cloned hierarchy is re-pointed to the clone's counterpart.
// Awake/OnEnable of the clones come after everything is copied.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        private const BindingFlags mInstanceMembers = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private const int mMaxDepth = 10;

        internal static Object Instantiate(Object original, bool place, Vector3 position, Quaternion rotation)
        {
            if (Object.IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject;
            if (source is null && original is Component component)
            {
                source = component.gameObject;
            }
            if (source is null)
            {
                Object asset = original.CloneAsset();
                asset.name = original.name + "(Clone)";
                return asset;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject clone;
            Registry.BeginHold();
            try
            {
                clone = CloneHierarchy(source, null, map, pairs);
                clone.name = source.name + "(Clone)";
                foreach (KeyValuePair<Component, Component> pair in pairs)
                {
                    CopyState(pair.Key, pair.Value, map);
                }
                clone.transform.position = place ? position : source.transform.position;
                clone.transform.rotation = place ? rotation : source.transform.rotation;
                foreach (KeyValuePair<Component, Component> pair in pairs)
                {
                    pair.Value.OnInstantiated(pair.Key);
                }
            }
            finally
            {
                Registry.EndHold();
            }
            return original is GameObject ? clone : map[original];
        }

        private static GameObject CloneHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            Type[] transformType = source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes;
            GameObject clone = new GameObject(source.name, transformType);
            clone.tag = source.tag;
            clone.mActiveSelf = source.mActiveSelf;
            clone.transform.CopyLocalFrom(source.transform);
            clone.transform.Attach(parent);
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (Component component in source.mComponents.ToArray())
            {
                if (component is Transform)
                {
                    continue;
                }
                Component copy = Registry.CreateComponent(clone, component.GetType());
                map[component] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(component, copy));
            }
            foreach (Transform child in source.transform.mChildren.ToArray())
            {
                CloneHierarchy(child.mGameObject, clone.transform, map, pairs);
            }
            return clone;
        }

        #region State copy

        private static bool IsEngineType(Type type)
        {
            return type.Assembly == typeof(Object).Assembly;
        }

        private static bool IsCoreType(Type type)
        {
            return type == typeof(object) || type == typeof(Object) || type == typeof(Component)
                || type == typeof(Behaviour) || type == typeof(MonoBehaviour);
        }

        private static void CopyState(Component source, Component target, Dictionary<Object, Object> map)
        {
            if (source is Behaviour behaviour)
            {
                ((Behaviour)target).enabled = behaviour.enabled;
            }
            for (Type type = source.GetType(); !IsCoreType(type); type = type.BaseType)
            {
                bool engine = IsEngineType(type);
                foreach (FieldInfo field in type.GetFields(mInstanceMembers))
                {
                    if (IsSerializedField(field, engine))
                    {
                        object copy;
                        if (TryCopy(field.GetValue(source), field.FieldType, map, 0, out copy))
                        {
                            field.SetValue(target, copy);
                        }
                    }
                }
                if (!engine)
                {
                    continue;
                }
                foreach (PropertyInfo property in type.GetProperties(mInstanceMembers))
                {
                    MethodInfo getter = property.GetGetMethod();
                    MethodInfo setter = property.GetSetMethod();
                    if (getter == null || setter == null || property.GetIndexParameters().Length > 0)
                    {
                        continue;
                    }
                    object copy;
                    if (TryCopy(property.GetValue(source), property.PropertyType, map, 0, out copy))
                    {
                        property.SetValue(target, copy);
                    }
                }
            }
        }

        /// <summary>Scripts: public or [SerializeField] fields; engine components: their public fields (properties go separately).</summary>
        private static bool IsSerializedField(FieldInfo field, bool engine)
        {
            if (field.IsInitOnly || field.IsNotSerialized || field.IsLiteral)
            {
                return false;
            }
            if (engine)
            {
                return field.IsPublic;
            }
            return field.IsPublic || field.IsDefined(typeof(SerializeField), false);
        }

        private static bool IsList(Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
        }

        /// <summary>Whether Unity would serialize a field of this type.</summary>
        private static bool IsSerializable(Type type)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
            {
                return true;
            }
            if (typeof(Delegate).IsAssignableFrom(type) || type.IsPointer || type.IsByRef)
            {
                return false;
            }
            if (type.IsArray)
            {
                Type element = type.GetElementType();
                return type.GetArrayRank() == 1 && !element.IsArray && !IsList(element) && IsSerializable(element);
            }
            if (IsList(type))
            {
                Type element = type.GetGenericArguments()[0];
                return !element.IsArray && !IsList(element) && IsSerializable(element);
            }
            if (type.Namespace != null && type.Namespace.StartsWith("System", StringComparison.Ordinal))
            {
                return false;
            }
            if (type.IsValueType)
            {
                return IsEngineType(type) || type.IsSerializable;
            }
            return type.IsClass && !type.IsAbstract && type.IsSerializable;
        }

        /// <summary>The value as the clone gets it; false when the type is not serialized (the clone keeps its own).</summary>
        private static bool TryCopy(object value, Type declared, Dictionary<Object, Object> map, int depth, out object copy)
        {
            copy = null;
            if (depth > mMaxDepth || !IsSerializable(declared))
            {
                return false;
            }
            // Null stays null here for every type. Unity stores no null for a [Serializable]
            // class, array or List<T> field, so its clone would get a new default instance or an
            // empty array or list instead; only Object references keep null there.
            if (value == null)
            {
                return true;
            }
            if (value is Object reference)
            {
                Object counterpart;
                copy = map.TryGetValue(reference, out counterpart) ? counterpart : reference;
                return true;
            }
            Type type = value.GetType();
            if (type.IsArray)
            {
                Array array = (Array)value;
                Type element = type.GetElementType();
                Array result = Array.CreateInstance(element, array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    object item;
                    TryCopy(array.GetValue(i), element, map, depth + 1, out item);
                    result.SetValue(item, i);
                }
                copy = result;
                return true;
            }
            if (IsList(type))
            {
                Type element = type.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object entry in (IList)value)
                {
                    object item;
                    TryCopy(entry, element, map, depth + 1, out item);
                    list.Add(item);
                }
                copy = list;
                return true;
            }
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type.IsValueType)
            {
                copy = value;
                return true;
            }
            // The copy is built with the value's runtime type, so a subclass instance in a field
            // declared as its base class keeps its type and its extra fields. Unity's serializer,
            // without [SerializeReference], would keep only the declared type's fields and give
            // the clone an instance of the declared type.
            object instance = RuntimeHelpers.GetUninitializedObject(type);
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(mInstanceMembers))
                {
                    object fieldCopy;
                    if (IsSerializedField(field, false) && TryCopy(field.GetValue(value), field.FieldType, map, depth + 1, out fieldCopy))
                    {
                        field.SetValue(instance, fieldCopy);
                    }
                }
            }
            copy = instance;
            return true;
        }

        #endregion
    }
}
