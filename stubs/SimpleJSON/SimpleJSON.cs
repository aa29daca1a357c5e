// Stand-in for SimpleJSON: GameNetworkManager.cs imports the namespace and uses nothing of it. A namespace
// exists only with a type in it, so it holds one placeholder.
namespace SimpleJSON
{
    /// <summary>Placeholder; nothing of SimpleJSON is used.</summary>
    public static class JSONPlaceholder { }
}
