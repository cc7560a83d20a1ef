// Stand-in for MiniJSON: JSON text to lists and dictionaries, read with LitJson.
namespace MiniJSON
{
	public static class Json
	{
		// An array gives a List<object>, an object a Dictionary<string, object>.
		public static object Deserialize(string json)
		{
			throw new System.NotImplementedException("[data]");
		}
	}
}
