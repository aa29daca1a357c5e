// The start's commands: what a player's taps and the device do, on the simulated clock.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using GameServer;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Game
{
    /// <summary>The in-process server the game reaches (Photon's cloud, the room plugin and the web server).</summary>
    public static PhotonServer Server { get; private set; }

    /// <summary>Sets the server stand-in up, registers the scenes and loads the first one.</summary>
    public static void Boot()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Server = new PhotonServer();
        PhotonNetwork.PhotonServerSettings.Server = Server;
        Scenes.Register();
        Engine.LoadScene("login_scene");
        Engine.Run(1f);
    }

    /// <summary>Carries out one command line; false when it was quit.</summary>
    public static bool Do(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return true;
        string rest = line.Trim().Length > words[0].Length ? line.Trim().Substring(words[0].Length).Trim() : "";
        switch (words[0])
        {
            case "click": Click(rest); break;
            case "type": Find<InputField>(words[1], f => f.text = words.Length > 2 ? words[2] : ""); break;
            case "slide": Find<Slider>(words[1], s => s.value = float.Parse(words[2], CultureInfo.InvariantCulture)); break;
            case "call": Call(words[1], words.Length > 2 ? words[2] : ""); break;
            case "wait": Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture)); return true;
            case "show": Engine.Output.Write(Show()); return true;
            case "pause": Engine.Pause(true); break;
            case "resume": Engine.Pause(false); break;
            case "push": OneSignal.DeliverPush(rest); break;
            case "quit": return false;
            default: Engine.Output.WriteLine("unknown command: " + words[0]); return true;
        }
        Engine.Step();
        return true;
    }

    static void Click(string name)
    {
        Find<Button>(name, b =>
        {
            if (b.interactable) Engine.Guard(b.onClick.Invoke);
            else Engine.Output.WriteLine(name + " is not interactable");
        });
    }

    /// <summary>The active object of that name (or ending in that path) holding a T.</summary>
    static void Find<T>(string name, Action<T> act) where T : Component
    {
        T target = Engine.Objects.Where(g => g.activeInHierarchy && (g.name == name || Path(g).EndsWith("/" + name)))
            .Select(Engine.Peek<T>).FirstOrDefault(c => c != null);
        if (target == null) Engine.Output.WriteLine("no active " + typeof(T).Name + " named " + name);
        else act(target);
    }

    /// <summary>A public method of a script, as a button wired in the scene would call it.</summary>
    static void Call(string target, string args)
    {
        int dot = target.LastIndexOf('.');
        string script = target.Substring(0, dot), method = target.Substring(dot + 1);
        // A button wired in the scene reaches its script even while the script's object is hidden.
        MonoBehaviour owner = Engine.FindAll<MonoBehaviour>(true).OrderBy(b => !b.isActiveAndEnabled).FirstOrDefault(b => b.GetType().Name == script);
        MethodInfo m = owner?.GetType().GetMethods().FirstOrDefault(x => x.Name == method);
        if (m == null)
        {
            Engine.Output.WriteLine("no " + script + "." + method);
            return;
        }
        ParameterInfo[] ps = m.GetParameters();
        string[] parts = ps.Length <= 1 ? new[] { args } : args.Split(new[] { ' ' }, ps.Length);
        object[] values = ps.Select((p, i) => Convert(i < parts.Length ? parts[i] : "", p.ParameterType)).ToArray();
        Engine.Guard(() =>
        {
            object result = m.Invoke(owner, ps.Length == 0 ? null : values);
            if (result is IEnumerator routine) owner.StartCoroutine(routine);
        });
    }

    static object Convert(string text, Type type)
    {
        if (type == typeof(string)) return text;
        if (type.IsEnum) return Enum.Parse(type, text, true);
        return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    /// <summary>Every active object, indented under its parent, with its text, its picture, and whether it is a button.</summary>
    public static string Show()
    {
        var sb = new StringBuilder("-- " + Engine.ActiveScene + " --\n");
        foreach (GameObject root in Engine.Objects.Where(g => g.transform.parent == null && g.activeSelf)) Show(root, 0, sb);
        return sb.ToString();
    }

    static void Show(GameObject go, int depth, StringBuilder sb)
    {
        sb.Append(' ', depth * 2).Append(go.name);
        if (Engine.Peek<Text>(go) is Text t && t.text.Length > 0) sb.Append(": \"").Append(t.text.Replace("\n", "\\n")).Append('"');
        if (Engine.Peek<Image>(go) is Image picture && picture.sprite != null && picture.sprite.name.Length > 0) sb.Append(" <").Append(picture.sprite.name).Append('>');
        if (Engine.Peek<InputField>(go) is InputField f) sb.Append(" [input \"").Append(f.text).Append("\"]");
        if (Engine.Peek<Slider>(go) is Slider s) sb.Append(" [slider ").Append(s.value.ToString(CultureInfo.InvariantCulture)).Append(']');
        if (Engine.Peek<Button>(go) is Button b) sb.Append(b.interactable ? " [button]" : " [button, off]");
        sb.Append('\n');
        for (int i = 0; i < go.transform.childCount; i++)
            if (go.transform.GetChild(i).gameObject.activeSelf) Show(go.transform.GetChild(i).gameObject, depth + 1, sb);
    }

    static string Path(GameObject go)
    {
        return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
    }
}
