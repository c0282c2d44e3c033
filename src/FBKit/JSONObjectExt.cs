/*
 * Turns plain .NET values into JSONObject trees by recursing through lists and string-keyed
 * dictionaries; encode prints that tree as JSON text, and decode parses text back into a tree.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace FBKit
{
	public class JSONObjectExt
	{
		public JSONObjectExt ()
		{
		}
		
		public static string encode(object o)
		{
			JSONObject encoded = jsonObjectify(o);
			return encoded.print();
		}
		
		public static JSONObject decode(string encodedStr)
		{
			return new JSONObject(encodedStr);
		}
		
		public static JSONObject jsonObjectify(object o)
		{
			JSONObject jsonObject = null;
			// Types are matched exactly, so a List<T> or a Dictionary with other type arguments
			// matches no branch.
			Type type_o = o.GetType();
			
			if (type_o == typeof(string))
			{
				jsonObject = new JSONObject();
				jsonObject.type = JSONObject.Type.STRING;
				jsonObject.str = (string)o;
			}
			else if (type_o == typeof(ArrayList))
			{
				jsonObject = new JSONObject();
				jsonObject.type = JSONObject.Type.ARRAY;
				ArrayList a_list = (ArrayList)o;
				foreach (var item in a_list)
				{
					jsonObject.Add(jsonObjectify(item));
				}
			}
			else if (type_o == typeof(Dictionary<string, object>))
			{
				jsonObject = new JSONObject();
				jsonObject.type = JSONObject.Type.OBJECT;
				Dictionary<string, object> dict = (Dictionary<string, object>)o;
				foreach (var item in dict)
				{
					jsonObject.AddField(item.Key, jsonObjectify(item.Value));
				}
			}
			else if (type_o.IsPrimitive)
			{
				if (typeof(bool) == type_o)
				{
					jsonObject = new JSONObject();
					jsonObject.type = JSONObject.Type.BOOL;
					jsonObject.b = (bool)o;
				}
				else
				{
					jsonObject = new JSONObject();
					jsonObject.type = JSONObject.Type.NUMBER;
					// Every non-bool primitive is stored as a double, so an int 7 becomes the
					// number 7.0.
					jsonObject.n = System.Convert.ToDouble(o);
				}
			}
			
			// This is null when no branch matched, for example for a decimal, which is not a
			// primitive.
			return jsonObject;
		}
	}
}
