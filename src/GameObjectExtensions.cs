using UnityEngine;

public static class GameObjectExtensions
{
	/// <summary>
	/// Whether the object itself is set active (its parents aside), as activeSelf.
	/// </summary>
	public static bool GetActive(this GameObject gameObject)
	{
		return gameObject.activeSelf;
	}
}
