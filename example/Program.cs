// The start: builds a scene with the host's scene code, then runs the command language of README.md
// read from stdin, one command a line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Entry point. It wires the command language to the process's standard input and output.
/// </summary>
public static class Program
{
    /// <summary>
    /// Resets all state once, then runs an optional first argument as a scene to load, then runs
    /// each non-blank stdin line until end of input. Each result prints on its own line.
    /// </summary>
    public static void Main(string[] args)
    {
        // The prefs file path comes from the PREFS environment variable, or "playerprefs.json"
        // when it is unset.
        Cli.Reset(Environment.GetEnvironmentVariable("PREFS") ?? "playerprefs.json");
        // The argument is run as a "scene" command, so a bad scene name is printed as an error
        // line rather than stopping the program.
        if (args.Length > 0) Console.WriteLine(Cli.Run("scene " + args[0]));
        string line;
        while ((line = Console.ReadLine()) != null)
            if (line.Trim() != "") Console.WriteLine(Cli.Run(line));
    }
}

public static class Cli
{
    /// <summary>
    /// Errors raised by the command language itself. RunOne prints them without an exception type
    /// name.
    /// </summary>
    class Bad : Exception { public Bad(string m) : base(m) { } }

    /// <summary>
    /// Numbers are parsed and printed with the invariant culture, so "1.5" means one and a half
    /// under any system locale.
    /// </summary>
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    /// <summary>
    /// DeclaredOnly is paired with the BaseType loops in Method and Member. Each class level is
    /// searched once, most derived first, so a member declared on a subclass is found before a base
    /// member of the same name, and private base members are reachable.
    /// </summary>
    const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance
        | BindingFlags.Static | BindingFlags.DeclaredOnly;

    // Fresh engine and game server (prefs at that path, null = in memory), every scene and prefab registered.
    public static void Reset(string prefsPath)
    {
        Host.Reset(prefsPath);
        PhotonNetwork.Reset();
        Scenes.RegisterAll();
    }

    // Runs one command (or several, one a line) and returns what it printed.
    public static string Run(string lines)
    {
        // Blank lines are dropped, and each remaining line's output is joined with newlines. Input
        // with only blank lines returns an empty string.
        return string.Join("\n", lines.Split('\n').Where(l => l.Trim() != "").Select(RunOne));
    }

    static string RunOne(string line)
    {
        // A token is either a double-quoted run, whose quotes are dropped and which may hold
        // spaces, or a run of non-space characters. For example, set Text text "Hello world" gives
        // the four tokens set, Text, text and Hello world. A missing argument later fails with
        // IndexOutOfRangeException, which the catch reports.
        var a = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
        try
        {
            // Any name not matched here falls through to the "unknown command" error below.
            switch (a[0])
            {
                case "call":
                    {
                        // The component is the first one, in Objects order, whose type or base
                        // type has that name. The method is chosen by name and argument count
                        // only, so between overloads of equal count the first one found wins.
                        var c = Comp(a[1]);
                        var m = Method(c.GetType(), a[2], a.Length - 3);
                        var ps = m.GetParameters();
                        var r = m.Invoke(c, ps.Select((p, i) => Conv(a[i + 3], p.ParameterType)).ToArray());
                        // A returned IEnumerator is started as a coroutine on the component. The
                        // cast throws if the component is not a MonoBehaviour.
                        if (r is IEnumerator e) ((MonoBehaviour)c).StartCoroutine(e);
                        // Every command that changes state calls Host.Frame before returning its
                        // report.
                        Host.Frame();
                        // Only non-void methods report their result, for example "called Foo.Bar
                        // -> 3".
                        return "called " + a[1] + "." + a[2] + (m.ReturnType == typeof(void) ? "" : " -> " + Show(r));
                    }
                case "click":
                    var btn = Find(a[1]).GetComponent<Button>();
                    // A button that is not interactable is reported as an error and its listeners
                    // are not invoked.
                    if (!btn.interactable) throw new Bad(a[1] + " is not interactable");
                    btn.onClick.Invoke();
                    Host.Frame();
                    return "clicked " + a[1];
                case "set":
                case "get":
                    {
                        object o = Comp(a[1]);
                        // Every segment but the last of a dotted path is read as a value to step
                        // into. For example, get RCCCarControllerV2 chassis.name reads chassis,
                        // then the name member on that object.
                        var path = a[2].Split('.');
                        foreach (var p in path.Take(path.Length - 1)) o = Get(o, Member(o, p));
                        var mem = Member(o, path[^1]);
                        if (a[0] == "get") return a[1] + "." + a[2] + " = " + Show(Get(o, mem));
                        // All tokens after the path are rejoined with single spaces, so an
                        // unquoted value of several words is still taken whole.
                        var v = Conv(string.Join(" ", a.Skip(3)), mem is FieldInfo f ? f.FieldType : ((PropertyInfo)mem).PropertyType);
                        if (mem is FieldInfo fi) fi.SetValue(o, v); else ((PropertyInfo)mem).SetValue(o, v);
                        Host.Frame();
                        return "set " + a[1] + "." + a[2] + " = " + Show(v);
                    }
                case "pref":
                    // With only a key, the stored value is read back, or "(none)" is shown when
                    // the key is absent.
                    if (a.Length < 3) return a[1] + " = " + (PlayerPrefs.HasKey(a[1]) ? Show(Pref(a[1])) : "(none)");
                    // A double quote anywhere on the line forces string storage. So pref Name "42"
                    // stores the string "42", while pref Level 42 stores an int and pref Speed 1.5
                    // stores a float.
                    bool quoted = line.Contains('"');
                    if (!quoted && int.TryParse(a[2], NumberStyles.Integer, Inv, out int n)) PlayerPrefs.SetInt(a[1], n);
                    else if (!quoted && float.TryParse(a[2], NumberStyles.Float, Inv, out float x)) PlayerPrefs.SetFloat(a[1], x);
                    else PlayerPrefs.SetString(a[1], a[2]);
                    PlayerPrefs.Save();
                    return "stored " + a[1] + " = " + a[2];
                case "key":
                    // The KeyCode name is matched ignoring case. An unknown name throws
                    // ArgumentException, which is reported as an error.
                    Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true));
                    Host.Frame();
                    return "pressed " + a[1];
                case "button":
                    ETCInput.Press(a[1]);
                    Host.Frame();
                    return "pressed button " + a[1];
                case "room":
                    {
                        var h = new ExitGames.Client.Photon.Hashtable();
                        // Tokens after the fourth are key=value pairs, split at the first '='.
                        // Integer values are stored as int and others as strings: map=3
                        // weather=Rain gives {map: 3, weather: "Rain"}. A token without '=' throws
                        // IndexOutOfRangeException.
                        foreach (var p in a.Skip(4).Select(s => s.Split('=', 2))) h[p[0]] = int.TryParse(p[1], out int k) ? k : p[1];
                        PhotonNetwork.AddRoom(a[1], int.Parse(a[2]), int.Parse(a[3]), h);
                        return "room " + a[1] + " " + a[2] + "/" + a[3];
                    }
                case "board":
                    GooglePlayManager.Instance.AddScore(a[1], a[2], long.Parse(a[3]));
                    return "board " + a[1] + ": " + a[2] + " " + a[3];
                case "leave":
                    PhotonNetwork.PlayerLeaves(int.Parse(a[1]));
                    Host.Frame();
                    return "player " + a[1] + " left";
                case "collide":
                    Host.Collide(Find(a[1]), Find(a[2]));
                    return "collided " + a[1] + " with " + a[2];
                case "mouse":
                case "axis":
                    // The axis and mouse commands share the frame and the reply. For mouse, z is 0
                    // and button 0 is held exactly when a fourth token is present: mouse 100 200
                    // down presses it, and mouse 100 200 releases it.
                    if (a[0] == "axis") Host.SetAxis(a[1], float.Parse(a[2], Inv));
                    else
                    {
                        Host.MousePosition = new Vector3(float.Parse(a[1], Inv), float.Parse(a[2], Inv), 0);
                        Host.MouseButtons[0] = a.Length > 3;
                    }
                    Host.Frame();
                    return a[0] + " " + a[1] + " " + a[2];
                case "frames":
                    Host.Frames(int.Parse(a[1]));
                    return "ran " + a[1] + " frames";
                case "tree":
                    {
                        var sb = new StringBuilder();
                        // Prints each root's hierarchy in turn, depth-first.
                        foreach (var r in Host.Roots()) Tree(sb, r.transform, "");
                        return sb.ToString().TrimEnd();
                    }
                case "scene":
                    Host.LoadScene(a[1]);
                    Host.Frame();
                    return "loaded scene " + a[1];
            }
            throw new Bad("unknown command " + a[0]);
        }
        catch (Exception e)
        {
            // Reflection wraps exceptions thrown inside invoked methods and property accessors, so
            // the inner exception is reported instead.
            if (e is TargetInvocationException) e = e.InnerException;
            // Other exceptions get their type name as a prefix, for example "error:
            // FormatException: ...".
            return "error: " + (e is Bad ? "" : e.GetType().Name + ": ") + e.Message;
        }
    }

    // Every scene object, inactive ones included, active ones first.
    static IEnumerable<GameObject> Objects()
    {
        var all = new List<GameObject>();
        // Depth-first preorder: each object is added before its children.
        void Walk(Transform t) { all.Add(t.gameObject); foreach (Transform c in t) Walk(c); }
        foreach (var r in Host.Roots()) Walk(r.transform);
        // The sort key false comes first, so active objects lead. OrderBy is stable, so tree order
        // is kept within the active group and within the inactive group.
        return all.OrderBy(g => !g.activeInHierarchy);
    }

    static GameObject Find(string name)
    {
        // Because of Objects' order, an active object wins over an inactive one with the same
        // name.
        return Objects().FirstOrDefault(g => g.name == name) ?? throw new Bad("no object " + name);
    }

    static Component Comp(string type)
    {
        // Types are matched by simple name only, without namespace, so a base name such as
        // MonoBehaviour matches the first script found.
        foreach (var g in Objects())
            foreach (var c in g.GetComponents<Component>())
                for (var t = c.GetType(); t != null; t = t.BaseType)
                    if (t.Name == type) return c;
        throw new Bad("no object with " + type);
    }

    static MethodInfo Method(Type t, string name, int n)
    {
        for (; t != null; t = t.BaseType)
            foreach (var m in t.GetMethods(All))
                if (m.Name == name && m.GetParameters().Length == n) return m;
        throw new Bad("no method " + name + " with " + n + " args");
    }

    static MemberInfo Member(object o, string name)
    {
        // GetMember may return methods or events. Those are skipped, and only fields and
        // properties count.
        for (var t = o.GetType(); t != null; t = t.BaseType)
            foreach (var m in t.GetMember(name, All))
                if (m is FieldInfo || m is PropertyInfo) return m;
        throw new Bad("no member " + name + " on " + o.GetType().Name);
    }

    static object Get(object o, MemberInfo m)
    {
        return m is FieldInfo f ? f.GetValue(o) : ((PropertyInfo)m).GetValue(o);
    }

    static object Conv(string s, Type t)
    {
        // Strings pass through unchanged, enums parse ignoring case, and anything else goes
        // through Convert.ChangeType. So "true" becomes a bool and "2.5" becomes a float. A target
        // type that is not IConvertible, such as Vector3, throws InvalidCastException.
        return t == typeof(string) ? s : t.IsEnum ? Enum.Parse(t, s, true) : Convert.ChangeType(s, t, Inv);
    }

    static object Pref(string key)
    {
        // A stored value's type is guessed: a non-empty string first, then a non-zero int,
        // otherwise the float. A stored int 0 therefore shows as float 0.
        string s = PlayerPrefs.GetString(key);
        if (s != "") return s;
        int i = PlayerPrefs.GetInt(key);
        return i != 0 ? i : PlayerPrefs.GetFloat(key);
    }

    static string Show(object v)
    {
        if (v == null) return "null";
        // Collections are printed as bracketed lists, recursively, so int[] {1, 2} becomes "[1,
        // 2]". Strings, which enumerate characters, and Unity objects are printed whole.
        if (v is IEnumerable e && !(v is string) && !(v is UnityEngine.Object)) return "[" + string.Join(", ", e.Cast<object>().Select(Show)) + "]";
        return Convert.ToString(v, Inv);
    }

    static string F(float v)
    {
        // Rounds to two decimals. Adding 0.0 turns a rounded -0 into 0, so -0.001 prints "0"
        // rather than "-0".
        return (Math.Round(v, 2) + 0.0).ToString(Inv);
    }

    static void Tree(StringBuilder sb, Transform t, string indent)
    {
        var p = t.position;
        // "on" and "off" show the object's own active flag, so a child of an inactive parent can
        // still show "on". Positions are world coordinates.
        sb.Append(indent + t.name + (t.gameObject.activeSelf ? " on" : " off") + " (" + F(p.x) + ", " + F(p.y) + ", " + F(p.z) + ")");
        foreach (var c in t.GetComponents<Component>())
            if (!(c is Transform))
                sb.Append(" " + c.GetType().Name + (c is Text x ? " \"" + x.text + "\"" : ""));
        sb.AppendLine();
        // Each level of children is indented two more spaces.
        foreach (Transform c in t) Tree(sb, c, indent + "  ");
    }
}
