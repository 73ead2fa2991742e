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

    /// <summary>Frames take their real time (the host sets it with --server: downloads then take real time too).</summary>
    public bool RealTime { get; set; }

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
                    RunFrames(words.Length > 1 ? int.Parse(words[1]) : 1);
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
                case "add":
                    mOut.WriteLine(Add(words[1], words.Skip(2).ToArray()).name);
                    break;
                case "set":
                    Set(words[1], words[2]);
                    break;
                case "click":
                    Click(words[1]);
                    break;
                case "type":
                    TypeText(words[1], words.Length > 2 ? words[2] : "");
                    break;
                case "mouse":
                    Input.SetMouse(new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0f), words[3] == "down");
                    break;
                case "touch":
                    Input.SetTouches(words.Skip(1).Select(ToTouch).ToArray());
                    break;
                case "axis":
                    Input.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
                    break;
                case "tilt":
                    Input.SetAcceleration(new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), 0f, 0f));
                    break;
                case "hit":
                    Hit(words[1], words[2], words.Length > 3 && words[3] == "exit");
                    break;
                case "button":
                    Input.SetButtonDown(words[1]);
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

    private void RunFrames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            EngineHost.Frame();
            if (RealTime)
                System.Threading.Thread.Sleep((int)(EngineHost.FixedStep * 1000));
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

    /// <summary>
    /// A component added to the running scene: to the active object of that name, else to a new one
    /// (kept inactive until its fields are set: "member=value" words, then the generic pass).
    /// </summary>
    private Component Add(string typeName, string[] args)
    {
        Type type = FindType(typeName);
        string name = args.Length > 0 && !args[0].Contains('=') ? args[0] : type.Name;
        GameObject owner = GameObject.Find(name);
        if (owner == null)
        {
            owner = new GameObject(name);
            owner.SetActive(false);
        }
        Component component = owner.AddComponent(type);
        string reference = type.Name + "#" + EngineHost.FindAll(type, true).ToList().IndexOf(component) + ".";
        foreach (string assignment in args.Where(a => a.Contains('=')))
            Set(reference + assignment.Substring(0, assignment.IndexOf('=')), assignment.Substring(assignment.IndexOf('=') + 1));
        SceneWiring.Fill(owner);
        owner.SetActive(true);
        return component;
    }

    /// <summary>Sets the field or property at the end of a path ("Type#i.member.member"), as the editor would.</summary>
    private void Set(string path, string text)
    {
        int dot = path.LastIndexOf('.');
        object target = Get(path.Substring(0, dot));
        MemberInfo member = target.GetType().GetMember(path.Substring(dot + 1), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)[0];
        if (member is FieldInfo field)
            field.SetValue(target, Convert(text, field.FieldType));
        else
            ((PropertyInfo)member).SetValue(target, Convert(text, ((PropertyInfo)member).PropertyType));
    }

    /// <summary>A tap on a pointer-click handler (the i-th live instance of Type, or a path to one as for get).</summary>
    private void Click(string reference)
    {
        object target = Get(reference);
        ((UnityEngine.EventSystems.IPointerClickHandler)target).OnPointerClick(new UnityEngine.EventSystems.PointerEventData());
    }

    /// <summary>
    /// The contact physics would report between two objects (the i-th live instance of Type, or a path
    /// as for get, or the name of an active object): OnTriggerEnter when the second is a trigger, else
    /// OnControllerColliderHit; with "exit", OnTriggerExit (the second leaves the first's trigger).
    /// </summary>
    private void Hit(string mover, string other, bool exit)
    {
        GameObject a = Target(mover);
        Collider b = Target(other).GetComponent<Collider>();
        if (exit)
            a.SendMessage("OnTriggerExit", b);
        else if (b.isTrigger)
            a.SendMessage("OnTriggerEnter", b);
        else
            a.SendMessage("OnControllerColliderHit", new ControllerColliderHit(a.GetComponent<CharacterController>(), b));
    }

    private GameObject Target(string reference)
    {
        object target = reference.Contains('.') ? Get(reference) : (object)GameObject.Find(reference) ?? Get(reference);
        return target as GameObject ?? ((Component)target).gameObject;
    }

    /// <summary>Text typed into an input field (a path as for get); the field reports the end of the edit.</summary>
    private void TypeText(string path, string text)
    {
        var field = (UnityEngine.UI.InputField)Get(path);
        field.text = (string)Convert(text, typeof(string));
        field.onEndEdit.Invoke(field.text);
    }

    /// <summary>"x,y,dx,dy": a finger at (x, y) pixels that moved by (dx, dy) since the last frame.</summary>
    private static Touch ToTouch(string text)
    {
        float[] v = Floats(text);
        return new Touch { position = new Vector2(v[0], v[1]), deltaPosition = new Vector2(v[2], v[3]) };
    }

    private static float[] Floats(string text)
    {
        return text.Split(',').Select(p => float.Parse(p, CultureInfo.InvariantCulture)).ToArray();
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

    /// <summary>A type of the game, the engine or the plug-ins; the store's is left out, so no command can make it pay.</summary>
    public static Type FindType(string name)
    {
        foreach (Assembly assembly in new[] { typeof(WebConnection).Assembly, typeof(Component).Assembly, typeof(Store.AppStore).Assembly })
        {
            Type type = assembly.GetTypes().FirstOrDefault(t => (t.FullName == name || t.Name == name) && t.Namespace != "Store");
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
        if (text == "null" && !type.IsValueType)
            return null;
        if (type == typeof(Vector3) || type == typeof(Vector2))
        {
            float[] v = Floats(text);
            return type == typeof(Vector2) ? (object)new Vector2(v[0], v[1]) : new Vector3(v[0], v[1], v[2]);
        }
        if (type.IsArray)
        {
            string[] items = text.Split(',');
            Array array = Array.CreateInstance(type.GetElementType(), items.Length);
            for (int i = 0; i < items.Length; i++)
                array.SetValue(Convert(items[i], type.GetElementType()), i);
            return array;
        }
        if (type == typeof(GameObject))
            return GameObject.Find(text);
        if (typeof(Component).IsAssignableFrom(type))
            return GameObject.Find(text).GetComponent(type);
        if (typeof(UnityEngine.Object).IsAssignableFrom(type))
            return SceneWiring.Placeholder(type, text);
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>))
            return Activator.CreateInstance(type, Convert(text, type.GetGenericArguments()[0].MakeArrayType()));
        return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    private void Print(object value)
    {
        if (value != null && !(value is IEnumerator))
            mOut.WriteLine(Format(value));
    }

    public static string Format(object value)
    {
        if (SceneWiring.IsNull(value))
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
