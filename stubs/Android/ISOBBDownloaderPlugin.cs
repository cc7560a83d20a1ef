// Stand-in for the ISOBBDownloader Java plugin (com.QualeZa.ISOBBDownloader): asks the server for the OBB file's length, and its downloader activity fetches the file over HTTP into the OBB folder.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using com.unity3d.player;
using UnityEngine;

namespace com.QualeZa.ISOBBDownloader
{
	public class ISOBBDownloader
	{
		internal static readonly HttpClient s_pClient = new HttpClient();
		// Shared with the downloader activity, as the plugin's static settings.
		internal static string s_sServerUrl = string.Empty;
		internal static string s_sOBBFileName = string.Empty;
		internal static string s_sOBBFileSize = string.Empty;

		// The Unity object that gets the callbacks.
		private readonly string m_sObjName;

		public ISOBBDownloader(string objName)
		{
			m_sObjName = objName;
			UnityPlayer.StartMessageLoop();
		}

		public void SetServerUrl(string url)
		{
			s_sServerUrl = url;
		}

		public void SetOBBFileName(string fileName)
		{
			s_sOBBFileName = fileName;
		}

		public void SetOBBFileSize(string fileSize)
		{
			s_sOBBFileSize = fileSize;
		}

		// A HEAD request; its Content-Length (-1 when the server gives none) goes to jcbFinishGetFileSize.
		public void GetFileLength(string url)
		{
			string objName = m_sObjName;
			Task.Run(async () =>
			{
				try
				{
					using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Head, url))
					using (HttpResponseMessage response = await s_pClient.SendAsync(request))
					{
						response.EnsureSuccessStatusCode();
						long length = response.Content.Headers.ContentLength ?? -1;
						UnityPlayer.UnitySendMessage(objName, "jcbFinishGetFileSize", length.ToString());
					}
				}
				catch (Exception e)
				{
					UnityPlayer.RunOnMainThread(() => Debug.LogError("ISOBBDownloader: GetFileLength " + url + ": " + e.Message));
				}
			});
		}
	}

	// Downloads serverUrl/<OBB file name> into <external storage>/Android/obb/<package>, then calls back
	// jcbDownloadCompleted on the object named by the intent's "caller" extra.
	public class UnityDownloaderActivity
	{
		public UnityDownloaderActivity(android.content.Intent intent)
		{
			string caller = intent.getStringExtra("caller");
			string url = ISOBBDownloader.s_sServerUrl + "/" + ISOBBDownloader.s_sOBBFileName;
			string dir = android.os.Environment.getExternalStorageDirectory().getPath() + "/Android/obb/" + intent.m_pContext.getPackageName();
			string path = dir + "/" + ISOBBDownloader.s_sOBBFileName;
			Debug.Log("UnityDownloaderActivity: downloading " + url + " (" + ISOBBDownloader.s_sOBBFileSize + " bytes)");
			Task.Run(async () =>
			{
				try
				{
					byte[] data = await ISOBBDownloader.s_pClient.GetByteArrayAsync(url);
					Directory.CreateDirectory(dir);
					System.IO.File.WriteAllBytes(path + ".part", data);
					// The file takes its name and the callback goes out in the same frame.
					UnityPlayer.RunOnMainThread(() =>
					{
						System.IO.File.Move(path + ".part", path, true);
						UnityPlayer.UnitySendMessage(caller, "jcbDownloadCompleted", string.Empty);
					});
				}
				catch (Exception e)
				{
					UnityPlayer.RunOnMainThread(() => Debug.LogError("UnityDownloaderActivity: " + url + ": " + e.Message));
				}
			});
		}
	}
}
