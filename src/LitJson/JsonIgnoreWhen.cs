using System;

namespace LitJson {

	/// <summary>
	/// When a JsonIgnore member is skipped; the two cases combine.
	/// </summary>
	[Flags]
	public enum JsonIgnoreWhen {
		Never = 0,
		Serializing = 1,
		Deserializing = 2
	}
}
