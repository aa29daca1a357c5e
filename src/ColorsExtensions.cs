public static class ColorsExtensions
{
	/// <summary>
	/// The message in a rich-text colour tag, e.g. "<color=red>text</color>".
	/// </summary>
	public static string Colored(this string message, Colors color)
	{
		return "<color=" + color + ">" + message + "</color>";
	}
}
