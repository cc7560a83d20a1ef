// Stand-in for the DB client library (siderite): a JSON value read with LitJson.
namespace siderite
{
	public class CJsonValue
	{
		public CJsonValue(string json)
		{
			throw new System.NotImplementedException("[data]");
		}

		// The value of key, or fallback when there is none.
		public T Get<T>(string key, T fallback)
		{
			throw new System.NotImplementedException("[data]");
		}

		public T Get<T>(string key)
		{
			throw new System.NotImplementedException("[data]");
		}
	}
}
