// Stand-in for Android's android.os.Environment and java.io.File: external storage, mounted in a folder of the run.
using System.IO;

namespace android.os
{
	public static class Environment
	{
		// Host side: the folder that stands in for the device's external storage.
		public static string ExternalStorageRoot = Path.Combine(Directory.GetCurrentDirectory(), "sdcard");

		public static string getExternalStorageState()
		{
			return "mounted";
		}

		public static java.io.File getExternalStorageDirectory()
		{
			return new java.io.File(ExternalStorageRoot);
		}
	}
}

namespace java.io
{
	public class File
	{
		private readonly string m_sPath;

		public File(string path)
		{
			m_sPath = path;
		}

		public string getPath()
		{
			return m_sPath;
		}
	}
}
