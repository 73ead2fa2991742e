using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's commands: what a player does (frames, keys, button calls) and what a player sees (get).
/// </summary>
public class Commands
{
    private readonly TextWriter mOut;

    public Commands(TextWriter output)
    {
        mOut = output;
    }

    /// <summary>Runs one command line; errors are printed, not thrown.</summary>
    public void Execute(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
            return;
        try
        {
            switch (words[0])
            {
                case "frames":
                    EngineHost.Frames(words.Length > 1 ? int.Parse(words[1]) : 1);
                    break;
                case "key":
                    Input.SetKeyDown(Enum.Parse<KeyCode>(words[1], true));
                    break;
                case "call":
                    Print(Call(words[1], words.Skip(2).ToArray()));
                    break;
                case "get":
                    mOut.WriteLine(Format(Get(words[1])));
                    break;
                case "quit":
                    EngineHost.QuitRequested = true;
                    break;
                default:
                    mOut.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }
        catch (Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null)
                e = e.InnerException;
            mOut.WriteLine(e.GetType().Name + ": " + e.Message);
        }
    }

    /// <summary>Calls a public method on the i-th live instance of a type ("Type#i.Method").</summary>
    public object Call(string target, string[] args)
    {
        int dot = target.LastIndexOf('.');
        Type type;
        object instance = Resolve(target.Substring(0, dot), out type);
        string name = target.Substring(dot + 1);
        MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
            .FirstOrDefault(m => m.Name == name && m.GetParameters().Count(p => !p.IsOptional) <= args.Length
                                 && m.GetParameters().Length >= args.Length);
        if (method == null)
            throw new MissingMethodException(type.Name, name);
        ParameterInfo[] parameters = method.GetParameters();
        object[] values = new object[parameters.Length];
        for (int i = 0; i < parameters.Length; i++)
            values[i] = i < args.Length ? Convert(args[i], parameters[i].ParameterType) : parameters[i].DefaultValue;
        return method.Invoke(method.IsStatic ? null : instance, values);
    }

    /// <summary>Reads a chain of fields and properties ("Type#i.member.member").</summary>
    public object Get(string path)
    {
        string[] parts = path.Split('.');
        Type type;
        object value = Resolve(parts[0], out type);
        for (int i = 1; i < parts.Length; i++)
        {
            if (value == null)
                return null;
            Type current = value is Type ? type : value.GetType();
            object target = value is Type ? null : value;
            int index;
            if (int.TryParse(parts[i], out index) && value is IList list)
            {
                value = list[index];
                continue;
            }
            FieldInfo field = current.GetField(parts[i], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
            if (field != null)
            {
                value = field.GetValue(target);
                continue;
            }
            PropertyInfo property = current.GetProperty(parts[i], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
            if (property == null)
                throw new MissingMemberException(current.Name, parts[i]);
            value = property.GetValue(target);
        }
        return value;
    }

    /// <summary>"Type" or "Type#i": the i-th live instance of a component type; the type itself when none is live.</summary>
    private static object Resolve(string reference, out Type type)
    {
        string[] parts = reference.Split('#');
        type = FindType(parts[0]);
        int index = parts.Length > 1 ? int.Parse(parts[1]) : 0;
        if (!typeof(Component).IsAssignableFrom(type))
            return type;
        var live = EngineHost.FindAll(type, true);
        if (index < live.Count)
            return live[index];
        if (parts.Length > 1)
            throw new ArgumentException("no live " + reference);
        return type;
    }

    public static Type FindType(string name)
    {
        foreach (Assembly assembly in new[] { typeof(WebConnection).Assembly, typeof(Component).Assembly, typeof(Store.AppStore).Assembly })
        {
            Type type = assembly.GetTypes().FirstOrDefault(t => t.FullName == name || t.Name == name);
            if (type != null)
                return type;
        }
        throw new ArgumentException("unknown type " + name);
    }

    private static object Convert(string text, Type type)
    {
        if (type.IsEnum)
            return Enum.Parse(type, text, true);
        if (type == typeof(string))
            return text.Replace("\\s", " ");
        return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    private void Print(object value)
    {
        if (value != null && !(value is IEnumerator))
            mOut.WriteLine(Format(value));
    }

    public static string Format(object value)
    {
        if (value == null || (value is UnityEngine.Object o && o == null))
            return "null";
        if (value is UnityEngine.Object unityObject)
            return unityObject.name;
        if (value is string text)
            return text;
        if (value is IEnumerable items)
            return "[" + string.Join(", ", items.Cast<object>().Select(Format)) + "]";
        return System.Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
