// Stand-in for the NativeShare script (a scene MonoBehaviour that shares a screenshot with a text through the
// device's share sheet; not rebuilt): it prints what would be shared.
using UnityEngine;

public class NativeShare : MonoBehaviour
{
    public void ShareScreenshotWithText(string text) { StandIn.Engine.Output.WriteLine("NativeShare: " + text); }
}
