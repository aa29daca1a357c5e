using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public static class GameUtils
{
	/// <summary>
	/// One turn of the image while it swells to 1.2 times its size and shrinks back, over twenty
	/// frames; it ends at the rotation and scale it started from.
	/// </summary>
	public static IEnumerator rotateAndScaleImageEffect(GameObject image)
	{
		Transform t = image.transform;
		Quaternion rotation = t.localRotation;
		Vector3 scale = t.localScale;
		for (int i = 1; i <= 20; i++)
		{
			t.Rotate(0, 0, 18);
			t.localScale = scale * (1 + 0.02f * (i <= 10 ? i : 20 - i));
			yield return null;
		}
		t.localRotation = rotation;
		t.localScale = scale;
	}

	/// <summary>
	/// The top-level members of a JSON object, each value as its text.
	/// </summary>
	public static Dictionary<string, string> dictionaryFromJson(string json)
	{
		var result = new Dictionary<string, string>();
		LitJson.JsonData data = JsonMapper.ToObject(json);
		foreach (string key in data.Keys)
			result[key] = data[key] == null ? null : data[key].ToString();
		return result;
	}
}
