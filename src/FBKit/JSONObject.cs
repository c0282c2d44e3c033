/*
 * Holds JSON as a tree of JSONObject nodes and writes it back out. The string constructor parses
 * with System.Text.Json. Read then fills the node by kind, and for each child From builds a fresh
 * node that Read fills in turn. An object's field names sit in keys, and the value at the same
 * index sits in list. GetField looks a value up by that shared index, and print walks the tree
 * back into JSON text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace FBKit
{
	/// <summary>
	/// A JSON value. An object keeps its field names in keys and their values in list, in order.
	/// </summary>
	public class JSONObject
	{
		public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }
		
		public Type type = Type.NULL;
		public string str;
		public double n;
		public bool b;
		public List<JSONObject> list = new List<JSONObject>();
		public List<string> keys = new List<string>();
		
		public JSONObject ()
		{
		}
		
		public JSONObject (Type t)
		{
			type = t;
		}
		
		/// <summary>
		/// Parses JSON text; text that is not JSON throws.
		/// </summary>
		public JSONObject (string encodedStr)
		{
			// The document is disposed once Read returns. Read copies each value into strings,
			// doubles and bools, so the tree keeps no reference to the document.
			using (JsonDocument document = JsonDocument.Parse(encodedStr))
			{
				Read(document.RootElement);
			}
		}
		
		private static JSONObject From (JsonElement element)
		{
			JSONObject value = new JSONObject();
			value.Read(element);
			return value;
		}
		
		private void Read (JsonElement element)
		{
			// JSON null matches no case, so its node keeps type NULL, and print writes it as null.
			switch (element.ValueKind)
			{
			case JsonValueKind.Object:	type = Type.OBJECT;
										foreach (JsonProperty field in element.EnumerateObject())
											AddField(field.Name, From(field.Value));
										break;
			case JsonValueKind.Array:	type = Type.ARRAY;
										foreach (JsonElement item in element.EnumerateArray())
											Add(From(item));
										break;
			case JsonValueKind.String:	type = Type.STRING; str = element.GetString(); break;
			// Every number becomes a double, so an integer beyond 2^53 is rounded.
			case JsonValueKind.Number:	type = Type.NUMBER; n = element.GetDouble(); break;
			case JsonValueKind.True:
			case JsonValueKind.False:	type = Type.BOOL; b = element.GetBoolean(); break;
			}
		}
		
		public void Add (JSONObject obj)
		{
			list.Add(obj);
		}
		
		public void AddField (string name, JSONObject obj)
		{
			// The name and the value are added at the same index. GetField and print both rely on
			// keys[i] naming list[i].
			keys.Add(name);
			list.Add(obj);
		}
		
		public void AddField (string name, int val)
		{
			JSONObject obj = new JSONObject(Type.NUMBER);
			obj.n = val;
			AddField(name, obj);
		}
		
		public void AddField (string name, string val)
		{
			JSONObject obj = new JSONObject(Type.STRING);
			obj.str = val;
			AddField(name, obj);
		}
		
		/// <summary>
		/// Returns null when the field is missing.
		/// </summary>
		public JSONObject GetField (string name)
		{
			// IndexOf returns the first match. A name repeated in the parsed text is kept twice,
			// and the first value wins.
			int index = keys.IndexOf(name);
			return index < 0 ? null : list[index];
		}
		
		public bool HasField (string name)
		{
			return keys.Contains(name);
		}
		
		/// <summary>
		/// Writes the value back as JSON; a whole number has no fraction.
		/// </summary>
		public string print ()
		{
			switch (type)
			{
			// The serializer adds the quotes and escapes the string. A null str prints as null.
			case Type.STRING:	return JsonSerializer.Serialize(str);
			// With the invariant culture the decimal point is always '.'. For example, 3.0 prints
			// as 3 and 0.5 prints as 0.5.
			case Type.NUMBER:	return n.ToString(CultureInfo.InvariantCulture);
			case Type.BOOL:		return b ? "true" : "false";
			case Type.ARRAY:	return "[" + string.Join(",", list.Select(item => item.print())) + "]";
			// Fields are written in the order they were added, which for parsed text is the
			// input's order.
			case Type.OBJECT:	return "{" + string.Join(",", keys.Select((key, i) => JsonSerializer.Serialize(key) + ":" + list[i].print())) + "}";
			}
			return "null";
		}
	}
}
