// Stand-in for the Unity engine: WWW, a download (file:// read at once, http(s) fetched in the background).
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW
	{
		private static readonly HttpClient s_Client = new HttpClient();

		private readonly Task<byte[]> m_Task;
		private byte[] m_Bytes;
		private string m_sError;

		internal WWW(string url)
		{
			if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				try
				{
					m_Bytes = File.ReadAllBytes(url.Substring("file://".Length));
				}
				catch (Exception e)
				{
					m_sError = e.Message;
				}
				m_Task = Task.FromResult(m_Bytes);
				return;
			}
			m_Task = Task.Run(() => s_Client.GetByteArrayAsync(url));
		}

		// The cache is not kept: a plain download.
		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			return new WWW(url);
		}

		public bool isDone
		{
			get { return m_Task.IsCompleted; }
		}

		public string error
		{
			get
			{
				Finish();
				return m_sError;
			}
		}

		// Read before the download ended, the result is what it gives when it ends.
		private void Finish()
		{
			if (m_Bytes != null || m_sError != null)
				return;
			try
			{
				m_Bytes = m_Task.GetAwaiter().GetResult();
			}
			catch (Exception e)
			{
				m_sError = e.Message;
			}
		}
	}
}
