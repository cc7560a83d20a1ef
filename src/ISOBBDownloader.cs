using System;
using UnityEngine;
using System.IO;

/// This is a demo script which demonstrate how to use ISOBBDownloader.
///
/// ISOBBDownloader is a APP resource downloader which will check the OBB resource for you. 
/// 
/// You can place this script to the first scene in your game such as Scene1. 
/// When game running, Unity will load Scene1 and call this script's Awake() function. 
/// 
/// ISOBBDownloader will check if OBB is exit and also will download OBB if OBB is not exit. 
/// If OBB downloded, ISOBBDownloader will call Application.LoadLevel to load next scene.
///
/// Next, create a new scene named Scene2. Place other script to Scene2. 
/// Scene2 is the scene that need OBB support. It means OBB had been downloded by ISOBBDownloader.
public class ISOBBDownloader : MonoBehaviour
{
	public string serverUrl = "http://203.0.113.89";
	public string obbfile = string.Empty;
	public string nextScene = "Scene2";
	public Texture2D bgTex;
	public Texture[] m_vLoadingAnime;
	public Rect m_rLoadingAnime;
	private int m_iCurrentTexture;
	/// <summary>
	/// The first frame shows for 0.0666 s, about twice as long as later frames, which reset to
	/// 0.0333 s (about 30 frames per second).
	/// </summary>
	private float m_fAnimeTimer = 0.0666f;

	void Awake ()
	{
		Debug.Log("Scene1: Awake");
		obbfile = GetOBBFileName();

		// Check if OBB is already exist.
		if ( IsOBBExist() )
		{
			// Load next scene to use OBB function.
			Application.LoadLevel(nextScene);
		}
		else
		{
			// Connect to server and get OBB
			StartISOBBDownloader();

			// And start to wait OBB downlaod
			StartCoroutine(loadLevel());
		}
	}

	void Start()
	{
		Debug.Log("Scene1: Start");

		// With no frames the rectangle is left as set, and OnGUI draws nothing.
		if (m_vLoadingAnime.Length == 0) return;
		// Places the animation so its right and bottom edges sit at 95% of the screen. For
		// example, a 1920 px width and a 128 px frame give x = 1824 - 128 = 1696.
		int animeX = (int)(Screen.width * 0.95 - m_vLoadingAnime[0].width);
		int animeY = (int)(Screen.height * 0.95 - m_vLoadingAnime[0].height);
		int animeWidth = m_vLoadingAnime[0].width;
		int animeHeight = m_vLoadingAnime[0].height;
		m_rLoadingAnime = new Rect(animeX, animeY, animeWidth, animeHeight);
	}

	void Update()
	{
		m_fAnimeTimer -= Time.deltaTime;
		if (m_fAnimeTimer <= 0)
		{
			m_fAnimeTimer = 0.0333f;
			// Wraps back to the first frame after the last one.
			if (++m_iCurrentTexture == m_vLoadingAnime.Length) m_iCurrentTexture = 0;
		}
	}

	void OnGUI()
	{
		if (bgTex && m_vLoadingAnime.Length != 0)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bgTex);
			GUI.DrawTexture(m_rLoadingAnime, m_vLoadingAnime[m_iCurrentTexture]);
		}
	}

	private int GetVersionCode()
	{
		int versionCode = 0;
		
		using (AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject pInfo = currentActivity.Call<AndroidJavaObject>("getPackageManager")
				.Call<AndroidJavaObject>("getPackageInfo", GetPackageName(), 0);
			
			versionCode = pInfo.Get<int>("versionCode");
		}
		
		return versionCode;
	}
	
	private string GetPackageName()
	{
		string strPackageName = string.Empty;
		
		using(AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			strPackageName = currentActivity.Call<string>("getPackageName");
		}			
		
		return strPackageName;
	}	

	private string GetOBBFileName()
	{
		int versionCode = GetVersionCode();
		string strPackageName = GetPackageName();
		
		// For example, versionCode 12 gives "main.12.<package>.obb".
		return "main." + versionCode + "." + strPackageName + ".obb";
	}
	
	private const string Environment_MEDIA_MOUNTED = "mounted";
	
	private string GetOBBPath()
	{
		AndroidJavaClass jcEnvironment = new AndroidJavaClass("android.os.Environment");
		string media_state = jcEnvironment.CallStatic<string>("getExternalStorageState");
		// If external storage is not mounted, an empty path is returned and IsOBBExist reports
		// false.
		if ( media_state != Environment_MEDIA_MOUNTED )
		{
			jcEnvironment.Dispose();
			return string.Empty;
		}
		
		string strObbPath = string.Empty;
		
		string strPackageName = GetPackageName();
		int versionCode = GetVersionCode();
		
		using(AndroidJavaObject external = jcEnvironment.CallStatic<AndroidJavaObject>("getExternalStorageDirectory"))
		{
			string extPath = external.Call<string>("getPath");
			// Gives "<external storage>/Android/obb/<package>".
			strObbPath = string.Format("{0}/{1}/{2}", extPath, "Android/obb", strPackageName);
		}		
		jcEnvironment.Dispose();
		
		return strObbPath;
	}	
	
	// Compare to exp path for file in memory card
	private string exp_path;
	
	// Save obb path. It is mounted path for obb file
	private string obbPath = string.Empty;
	
	// Send to IOBBDownloader Class for it callback use.
	private AndroidJavaObject jo;
	
	// Check OBB file is exist in external stoage.
	private bool IsOBBExist()
	{
		// The path is cached once it has been built. While storage is unmounted it is rebuilt on
		// every call.
		if ( obbPath == string.Empty )
		{
			string obbDir = GetOBBPath();
			if ( obbDir != string.Empty )
			{
				obbPath = obbDir + "/" + GetOBBFileName();
			}
		}
		
		if (obbPath == string.Empty )
		{
			return false;
		}
		
		if ( File.Exists(obbPath) == true )
		{
			// We are done.
			return true;
		}
		
        return false;
	}
	
	// Callback from Android Java code
	private void jcbFinishGetFileSize(string fileSize)
	{
		Debug.Log("jcbFinishGetFileSize fileSize = " + fileSize);
		
		// The size is handed over before FetchOBB starts the download activity.
		if ( jo!= null ) jo.Call("SetOBBFileSize", fileSize);
		
		FetchOBB();
	}
	
	// This function is used for OBBDownloder
 // Following functions will call ISOBBDownloader.java to connect server and get OBB
	private void StartISOBBDownloader()
	{
		if ( jo == null )
		{
			// Callbacks are addressed to this object by its name, so renaming the GameObject stops
			// them arriving.
			jo = new AndroidJavaObject("com.QualeZa.ISOBBDownloader.ISOBBDownloader", gameObject.name);		
		}
		if ( jo == null )
		{
			Debug.Log("jo is null");
		}
		else
		{
			Debug.Log("jo got it!");
		}

		string url = serverUrl + "/" + GetOBBFileName();

		jo.Call("SetServerUrl", serverUrl);
		jo.Call("SetOBBFileName", GetOBBFileName());
		// This only asks for the size. The download starts later, when jcbFinishGetFileSize runs.
		jo.Call("GetFileLength", url);
	}
	
	// Start OBBDownloader Activity
	public void FetchOBB()
	{
		// Call OBBDownloaderService to download OBB file.
		using (AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			
			AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", currentActivity, new AndroidJavaClass("com.QualeZa.ISOBBDownloader.UnityDownloaderActivity"));
			int kIntentFlagActivityNoAnimation = 0x00010000;
			intent.Call<AndroidJavaObject>("addFlags", kIntentFlagActivityNoAnimation);
			intent.Call<AndroidJavaObject>("putExtra", "unityplayer.Activity", currentActivity.Call<AndroidJavaObject>("getClass").Call<string>("getName"));
			intent.Call<AndroidJavaObject>("putExtra", "caller", gameObject.name);
			
			currentActivity.Call("startActivity", intent);
			
			// A pending JNI exception is cleared here so that later JNI calls are not affected.
			if (AndroidJNI.ExceptionOccurred() != IntPtr.Zero) {
				Debug.LogError("Exception occurred while attempting to start DownloaderActivity - is the AndroidManifest.xml incorrect?");
				AndroidJNI.ExceptionDescribe();
				AndroidJNI.ExceptionClear();
			}
		}
	}

	System.Collections.IEnumerator loadLevel()
	{
		Debug.Log("Start waiting download finish");
		// Checks every 0.1 s until the file exists, with no upper bound on the wait.
		do
		{
			yield return new WaitForSeconds(0.1f);
		} while(IsOBBExist() == false);

		string path = "file://" + obbPath;
		Debug.Log("check obbPath = " + path);

		WWW www = WWW.LoadFromCacheOrDownload(path, 0);
		yield return www;

		if ( www.error != null )
		{
			Debug.Log("www error = " + www.error);
			// The file is there, as at a start that finds it, so the next scene loads all the same.
			Application.LoadLevel(nextScene);
		}
		else
		{
			Debug.Log("Load next scene!");
			
			Application.LoadLevel(nextScene);
		}
	}

	// Callback from Android Java code
	private void jcbDownloadCompleted()
	{
		Debug.Log("Download compete callback");
	}
}
