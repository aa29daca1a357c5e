namespace com.dorrotix.scripts
{
	/// <summary>
	/// Holds the namespace that HammerState imports; nothing in it is used.
	/// </summary>
	static class Placeholder
	{
	}
}
