/*
 * Declares shared JSON-mapping types: typed and untyped converter delegates, a wrapper factory, a
 * context enum and per-member reflection metadata.
 */
using System;
using System.Reflection;

namespace LitJson
{
	enum Condition
	{
		InArray,
		InObject,
		NotAProperty,
		Property,
		Value
	}

	public delegate void ExporterFunc<T>(T obj, JsonWriter writer);
	/// <summary>
	/// The untyped forms of the public delegates take and return plain object.
	/// </summary>
	delegate void ExporterFunc(object obj, JsonWriter writer);

	public delegate TValue ImporterFunc<TJson, TValue>(TJson input);
	delegate object ImporterFunc(object input);

	public delegate IJsonWrapper WrapperFactory();

	struct PropertyMetadata
	{
		public MemberInfo Info;
		public bool       IsField;
		public Type       Type;
	}
}
