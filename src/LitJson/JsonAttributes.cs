using System;
using System.Collections.Generic;

namespace LitJson {

	/// <summary>
	/// Specifies in which scenarios the property or field should be ignored.
	/// </summary>
    [AttributeUsage (AttributeTargets.Field | AttributeTargets.Property, AllowMultiple=false)]
	public class JsonIgnore : Attribute {
		/// <summary>
		/// Default ignores the member both when writing and reading.
		/// </summary>
		public JsonIgnore () {
			this.Usage = JsonIgnoreWhen.Serializing | JsonIgnoreWhen.Deserializing;
		}

		public JsonIgnore(JsonIgnoreWhen usage) {
			this.Usage = usage;
		}

		/// <summary>
		/// The scenarios in which the property or field value should be ignored.
		/// </summary>
		public JsonIgnoreWhen Usage { get; private set; }
	}
	
	/// <summary>
	/// Specifies that serializing the specified members are to be ignored when
	/// applied to a class or struct.
	/// </summary>
    [AttributeUsage (AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple=true)]
	public class JsonIgnoreMember : Attribute {
		/// <summary>
		/// Cast picks the collection overload; duplicate names collapse in the set.
		/// </summary>
		public JsonIgnoreMember(params string[] members) : this((ICollection<string>)members) {
		}
		
		/// <summary>
		/// A null members collection makes the HashSet constructor throw.
		/// </summary>
		public JsonIgnoreMember(ICollection<string> members) {
			this.Members = new HashSet<string>(members);
		}

		/// <summary>
		/// Names of members to ignore
		/// </summary>
		public HashSet<string> Members { get; private set; }
	}

	/// <summary>
	/// Marks a field or property to be included in the serialization process.
	/// </summary>
    [AttributeUsage (AttributeTargets.Field | AttributeTargets.Property)]
	public class JsonInclude : Attribute {
		public JsonInclude () {
		}
	}

	/// <summary>
	/// Alias name used instead of the actual field or property name.
	/// </summary>
    [AttributeUsage (AttributeTargets.Field | AttributeTargets.Property)]
	public class JsonAlias : Attribute {
		/// <summary>
		/// With acceptOriginalName true, reading may also match the member's own name; the alias is
		/// used otherwise.
		/// </summary>
		public JsonAlias (string aliasName, bool acceptOriginalName = false) {
			Alias = aliasName;
			AcceptOriginal = acceptOriginalName;
		}

		public string Alias { get; private set; }
		public bool AcceptOriginal { get; private set; }
	}
}
