namespace com.dorrotix.Utility
{
	/// <summary>
	/// Holds the namespace that BaseGameState imports; nothing in it is used.
	/// </summary>
	static class Placeholder
	{
	}
}
