// Stand-in for Android's Intent (android.content.Intent): the activity to start, its flags and string extras.
using System;
using System.Collections.Generic;

namespace android.content
{
	/// <summary>
	/// Holds only string extras, unlike Android's Intent, which also carries numbers and other
	/// types.
	/// </summary>
	public class Intent
	{
		internal com.unity3d.player.UnityPlayerActivity m_pContext;
		internal Type m_pComponent;
		internal int m_iFlags;
		private readonly Dictionary<string, string> m_vExtras = new Dictionary<string, string>();

		public Intent(com.unity3d.player.UnityPlayerActivity packageContext, Type cls)
		{
			m_pContext = packageContext;
			m_pComponent = cls;
		}

		public Intent addFlags(int flags)
		{
			m_iFlags |= flags;
			return this;
		}

		public Intent putExtra(string name, string value)
		{
			m_vExtras[name] = value;
			return this;
		}

		internal string getStringExtra(string name)
		{
			string value;
			return m_vExtras.TryGetValue(name, out value) ? value : null;
		}
	}
}
