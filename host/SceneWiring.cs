using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// What a scene file holds, made in code: objects with their components, and the serialized
/// references that the editor would have set. Fill is the generic pass; builders set arrays, prefabs,
/// animator states and values explicitly before calling it.
/// </summary>
public static class SceneWiring
{
    /// <summary>A new object under parent (null: a scene root) carrying the given components.</summary>
    public static GameObject Create(string name, Transform parent, params Type[] components)
    {
        var gameObject = new GameObject(name);
        if (parent != null)
            gameObject.transform.SetParent(parent);
        foreach (Type type in components)
            gameObject.AddComponent(type);
        return gameObject;
    }

    /// <summary>A new object under parent carrying T; returns the component.</summary>
    public static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Create(name, parent, typeof(T)).GetComponent<T>();
    }

    /// <summary>A panel: its own object, named after T, with a CanvasGroup.</summary>
    public static T Panel<T>(Transform parent) where T : Component
    {
        return Create(typeof(T).Name, parent, typeof(CanvasGroup), typeof(T)).GetComponent<T>();
    }

    /// <summary>count new objects under parent named name0, name1... each carrying T.</summary>
    public static T[] Children<T>(Transform parent, string name, int count) where T : Component
    {
        return Enumerable.Range(0, count).Select(i => Add<T>(name + i, parent)).ToArray();
    }

    /// <summary>count blank assets of type T (materials, clips... that an array indexes).</summary>
    public static T[] Assets<T>(int count) where T : UnityEngine.Object
    {
        return Enumerable.Range(0, count).Select(i => (T)Placeholder(typeof(T), typeof(T).Name + i)).ToArray();
    }

    /// <summary>Adds a legacy Animation with the named clips (the first is the default clip).</summary>
    public static GameObject Animated(GameObject gameObject, params string[] clips)
    {
        var animation = gameObject.AddComponent<Animation>();
        foreach (string name in clips)
            animation.AddClip(new AnimationClip { name = name, length = 0.5f }, name);
        animation.clip = animation.GetClip(clips[0]);
        return gameObject;
    }

    /// <summary>
    /// The generic pass: every null serialized field of the components under the roots gets the
    /// scene's instance of a game type (or a new child carrying it), a new child for an engine
    /// component, an empty object for a GameObject and a blank placeholder for an asset; null
    /// arrays, lists and strings become empty, as serialized fields are in Unity.
    /// </summary>
    public static void Fill(params GameObject[] roots)
    {
        var pending = new Queue<Component>(roots.SelectMany(r => AllComponents(r)));
        var seen = new HashSet<Component>();
        while (pending.Count > 0)
        {
            Component component = pending.Dequeue();
            if (!seen.Add(component) || component == null)
                continue;
            foreach (FieldInfo field in SerializedFields(component.GetType()))
            {
                if (!IsNull(field.GetValue(component)))
                    continue;
                object value = MakeValue(field, component, pending);
                if (value != null)
                    field.SetValue(component, value);
            }
        }
    }

    private static object MakeValue(FieldInfo field, Component owner, Queue<Component> pending)
    {
        Type type = field.FieldType;
        if (type == typeof(string))
            return "";
        if (type.IsArray)
            return Array.CreateInstance(type.GetElementType(), 0);
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            return Activator.CreateInstance(type);
        if (field.IsDefined(typeof(HideInInspector), true))
            return null;
        if (type == typeof(GameObject))
            return Create(field.Name, owner.transform);
        if (typeof(Component).IsAssignableFrom(type))
        {
            bool isGameType = type.Assembly != typeof(Component).Assembly;
            if (isGameType)
            {
                var existing = EngineHost.FindAll(type, true);
                if (existing.Count > 0)
                    return existing[0];
                if (type.IsAbstract)
                    return null;
            }
            GameObject child = Create(field.Name, owner.transform, type);
            Component added = child.GetComponent(type);
            foreach (Component c in AllComponents(child))
                pending.Enqueue(c);
            return added;
        }
        if (typeof(UnityEngine.Object).IsAssignableFrom(type) && !type.IsAbstract)
            return Placeholder(type, field.Name);
        return null;
    }

    /// <summary>A blank asset of the given type (art, sound, material...).</summary>
    public static UnityEngine.Object Placeholder(Type type, string name)
    {
        var asset = (UnityEngine.Object)Activator.CreateInstance(type, true);
        asset.name = name;
        return asset;
    }

    private static IEnumerable<FieldInfo> SerializedFields(Type type)
    {
        for (Type t = type; t != null && t.Assembly != typeof(Component).Assembly; t = t.BaseType)
        {
            foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (field.IsInitOnly || field.IsNotSerialized)
                    continue;
                if (field.IsPublic || field.IsDefined(typeof(SerializeField), true))
                    yield return field;
            }
        }
    }

    public static bool IsNull(object value)
    {
        return value == null || (value is UnityEngine.Object o && o == null);
    }

    private static IEnumerable<Component> AllComponents(GameObject root)
    {
        return root.GetComponentsInChildren<Component>(true);
    }
}
