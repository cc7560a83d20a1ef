// Stand-in for Android's package manager (android.content.pm.PackageManager, PackageInfo): the installed game's package info.
namespace android.content.pm
{
	public class PackageManager
	{
		private readonly com.unity3d.player.UnityPlayerActivity m_pActivity;

		internal PackageManager(com.unity3d.player.UnityPlayerActivity activity)
		{
			m_pActivity = activity;
		}

		public PackageInfo getPackageInfo(string packageName, int flags)
		{
			PackageInfo info = new PackageInfo();
			info.versionCode = m_pActivity.m_iVersionCode;
			return info;
		}
	}

	public class PackageInfo
	{
		public int versionCode;
	}
}
