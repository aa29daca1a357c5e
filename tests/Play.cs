using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game through the start, as a user types its commands, and reads the screen.</summary>
public static class Play
{
    static StringWriter output;

    /// <summary>A fresh start on a fresh device: new server, empty saved settings, no Facebook user, a new run's store
    /// (IAPPurchaser keeps its store controller in a static field), the login scene.</summary>
    public static void Boot()
    {
        foreach (string setting in new[] { "FB_USER_ID", "FB_USER_NAME", "FB_USER_EMAIL" }) System.Environment.SetEnvironmentVariable(setting, null);
        Facebook.Unity.FB.LogOut();
        Store.Reset();
        typeof(IAPPurchaser).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Engine.Output = output = new StringWriter();
        Game.Boot();
    }

    /// <summary>Types the commands; one that misses (the start reports it) fails the test.</summary>
    public static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            int from = Log.Length;
            Game.Do(line);
            Assert.DoesNotMatch(Misses, Log.Substring(from));
        }
    }

    static readonly Regex Misses = new Regex(@"^(no active .*|no \w+\.\w+|unknown command: .*|.* is not interactable|bad arguments: .*|not connected|no other player|not at a table)\r?$", RegexOptions.Multiline);

    /// <summary>What the game printed since the start.</summary>
    public static string Log { get { return output.ToString(); } }

    public static GameObject Object(string name)
    {
        return Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    /// <summary>The text of the active object of that name, or null when none is shown.</summary>
    public static string Text(string name)
    {
        GameObject go = Object(name);
        return go == null ? null : Engine.Peek<Text>(go)?.text;
    }

    public static T Script<T>() where T : Component { return Engine.FindAll<T>().FirstOrDefault(); }
}
