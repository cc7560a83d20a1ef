// Stand-in for the DB client library (siderite): a JSON value read with LitJson.
using System.Collections.Generic;
using System.Globalization;

namespace siderite
{
	public class CJsonValue
	{
		Dictionary<string, object> m_mapValue;

		// Text that is not a JSON object holds no keys.
		public CJsonValue(string json)
		{
			m_mapValue = MiniJSON.Json.Deserialize(json) as Dictionary<string, object> ?? new Dictionary<string, object>();
		}

		// The value of key, or fallback when there is none.
		public T Get<T>(string key, T fallback)
		{
			object value;
			if (!m_mapValue.TryGetValue(key, out value) || value == null)
				return fallback;
			if (value is T)
				return (T)value;
			return (T)System.Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
		}

		public T Get<T>(string key)
		{
			return Get<T>(key, default(T));
		}
	}
}
