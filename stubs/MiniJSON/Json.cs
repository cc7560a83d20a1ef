// Stand-in for MiniJSON: JSON text to lists and dictionaries, read with LitJson.
using System.Collections;
using System.Collections.Generic;
using LitJson;

namespace MiniJSON
{
	public static class Json
	{
		// An array gives a List<object>, an object a Dictionary<string, object>, a whole number a long;
		// text that is not JSON gives null.
		public static object Deserialize(string json)
		{
			if (json == null)
				return null;
			try
			{
				return ToObject(JsonMapper.ToObject(json));
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static object ToObject(JsonData data)
		{
			if (data == null)
				return null;
			switch (data.GetJsonType())
			{
			case JsonType.Object:
				Dictionary<string, object> dict = new Dictionary<string, object>();
				foreach (string key in ((IDictionary)data).Keys)
					dict[key] = ToObject(data[key]);
				return dict;
			case JsonType.Array:
				List<object> list = new List<object>();
				for (int i = 0; i < data.Count; i++)
					list.Add(ToObject(data[i]));
				return list;
			case JsonType.String:
				return (string)data;
			case JsonType.Int:
				return (long)(int)data;
			case JsonType.Long:
				return (long)data;
			case JsonType.Double:
				return (double)data;
			case JsonType.Boolean:
				return (bool)data;
			}
			return null;
		}
	}
}
