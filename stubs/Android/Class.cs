// Stand-in for java.lang.Class: a Java class's name.
namespace java.lang
{
	public class Class
	{
		private readonly string m_sName;

		internal Class(string name)
		{
			m_sName = name;
		}

		public string getName()
		{
			return m_sName;
		}
	}
}
