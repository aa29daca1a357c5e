// The start's commands: what a player's taps and the device do, on the simulated clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using AssemblyCSharp;
using GameServer;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Game
{
    /// <summary>The in-process server the game reaches (Photon's cloud, the room plugin and the web server).</summary>
    public static PhotonServer Server { get; private set; }

    /// <summary>Other players' devices at the player's table, the last joined first to raise events and leave.</summary>
    static readonly List<(string Name, HeadlessClient Device)> others = new List<(string, HeadlessClient)>();
    static string othersRoom;

    /// <summary>Sets the server stand-in up, registers the scenes and loads the first one.</summary>
    public static void Boot()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Server = new PhotonServer();
        others.Clear();
        PhotonNetwork.PhotonServerSettings.Server = Server;
        Scenes.Register();
        Engine.LoadScene("login_scene");
        Engine.Run(1f);
    }

    /// <summary>Carries out one command line; false when it was quit.</summary>
    public static bool Do(string line)
    {
        try { return Command(line); }
        catch (Exception e) when (e is FormatException || e is OverflowException || e is ArgumentException || e is IndexOutOfRangeException || e is InvalidCastException)
        {
            // A missing or mistyped argument: the command is not carried out.
            Engine.Output.WriteLine("bad arguments: " + line.Trim() + " (" + e.Message + ")");
            return true;
        }
        finally
        {
            // Once the player has left that table, its other devices are no longer the player's.
            if (PhotonNetwork.room?.name != othersRoom) others.Clear();
        }
    }

    static bool Command(string line)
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
            case "drop": Drop(); break;
            case "other": Other(rest); break;
            case "quit": return false;
            default: Engine.Output.WriteLine("unknown command: " + words[0]); return true;
        }
        Engine.Step();
        return true;
    }

    /// <summary>The device loses its connection, as a network failure would; the game's own code reconnects.</summary>
    static void Drop()
    {
        if (PhotonNetwork.connected) Server.Drop(PhotonNetwork.networkingPeer);
        else Engine.Output.WriteLine("not connected");
    }

    /// <summary>Another player's device: "NAME" joins the player's table, "event CODE JSON" raises an event and "rpc METHOD ARGS"
    /// sends a PunRPC to the table as its game would, "leave" leaves.</summary>
    static void Other(string what)
    {
        string[] words = what.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        HeadlessClient last = others.LastOrDefault().Device;
        if ((words[0] == "event" || words[0] == "rpc" || words[0] == "leave") && last == null) Engine.Output.WriteLine("no other player");
        else if (words[0] == "event") last.RaiseEvent(byte.Parse(words[1], CultureInfo.InvariantCulture), words.Length > 2 ? words[2] : null);
        else if (words[0] == "rpc") Rpc(last, words[1], words.Length > 2 ? words[2] : "");
        else if (words[0] == "leave")
        {
            last.LeaveRoom();
            others.RemoveAt(others.Count - 1);
        }
        else if (PhotonNetwork.room == null) Engine.Output.WriteLine("not at a table");
        else
        {
            var other = new HeadlessClient(Server);
            other.SetProfile(JsonUtility.ToJson(new PlayerDataModel { UserID = "other" + (others.Count + 1), UserName = what, Score = "5000", Hammer = "0", Difference = "0" }));
            other.JoinRoom(PhotonNetwork.room.name);
            others.Add((what, other));
            othersRoom = PhotonNetwork.room.name;
        }
    }

    /// <summary>A PunRPC of the table's game script, sent to its PhotonView with the arguments converted as `call` converts them.</summary>
    static void Rpc(HeadlessClient device, string method, string args)
    {
        TeenPattiController table = Engine.FindAll<TeenPattiController>().FirstOrDefault();
        MethodInfo m = table?.GetType().GetMethods().FirstOrDefault(x => x.Name == method);
        if (m == null) Engine.Output.WriteLine("no TeenPattiController." + method);
        else device.Rpc(table.GetComponent<PhotonView>().viewID, method, Arguments(m, args));
    }

    static void Click(string name)
    {
        Find<Button>(name, b =>
        {
            if (b.interactable) Engine.Guard(b.onClick.Invoke);
            else Engine.Output.WriteLine(name + " is not interactable");
        });
    }

    /// <summary>The active object of that name (or ending in that path) holding a T; NAME#N the N-th of them, in the order show lists them.</summary>
    static void Find<T>(string name, Action<T> act) where T : Component
    {
        int hash = name.LastIndexOf('#'), n = 1;
        string wanted = hash > 0 && int.TryParse(name.Substring(hash + 1), out n) ? name.Substring(0, hash) : name;
        T target = Listed().Select(x => x.Go).Where(g => g.name == wanted || Path(g).EndsWith("/" + wanted))
            .Select(Engine.Peek<T>).Where(c => c != null).Skip(Math.Max(n, 1) - 1).FirstOrDefault();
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
        object[] values = Arguments(m, args);
        Engine.Guard(() =>
        {
            object result = m.Invoke(owner, values.Length == 0 ? null : values);
            if (result is IEnumerator routine) owner.StartCoroutine(routine);
        });
    }

    /// <summary>The method's arguments from the rest of the line, split at spaces, the last one taking what is left.</summary>
    static object[] Arguments(MethodInfo m, string args)
    {
        ParameterInfo[] ps = m.GetParameters();
        string[] parts = ps.Length <= 1 ? new[] { args } : args.Split(new[] { ' ' }, ps.Length);
        return ps.Select((p, i) => Convert(i < parts.Length ? parts[i] : "", p.ParameterType)).ToArray();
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
        foreach (var (go, depth) in Listed()) Show(go, depth, sb);
        foreach (var (name, device) in others) sb.Append("other ").Append(name).Append("'s device got events: ").AppendJoin(" ", device.Events.TakeLast(10).Select(e => e.Code)).Append('\n');
        return sb.ToString();
    }

    /// <summary>Every active object with its depth, each under its parent, in the order of the scene.</summary>
    static IEnumerable<(GameObject Go, int Depth)> Listed()
    {
        return Engine.Objects.Where(g => g.transform.parent == null && g.activeSelf).SelectMany(root => Listed(root, 0));
    }

    static IEnumerable<(GameObject Go, int Depth)> Listed(GameObject go, int depth)
    {
        yield return (go, depth);
        for (int i = 0; i < go.transform.childCount; i++)
            if (go.transform.GetChild(i).gameObject.activeSelf)
                foreach (var child in Listed(go.transform.GetChild(i).gameObject, depth + 1)) yield return child;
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
    }

    static string Path(GameObject go)
    {
        return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
    }
}
