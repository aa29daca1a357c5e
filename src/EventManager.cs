/// <summary>
/// Named game events. No script listens to any, so triggering one has no effect.
/// </summary>
public static class EventManager
{
	public static void TriggerEvent(string eventName)
	{
	}
}
