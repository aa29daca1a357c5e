/// <summary>
/// Rich-text colour names for log lines.
/// </summary>
public enum Colors
{
	blue,
	cyan,
	darkblue,
	red,
}
