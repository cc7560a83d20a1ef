// Stand-in for the Unity engine: Object, the base of every engine object.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Object
	{
		internal bool m_bDestroyed;
		internal float m_fDestroyAt = -1f;
		internal bool m_bKeep;
		private string m_sName = "";

		public virtual string name
		{
			// Reading the name of a destroyed object still works in this stub; Unity throws a
			// MissingReferenceException there.
			get { return m_sName; }
			set { m_sName = value; }
		}

		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.m_bDestroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null) || a.m_bDestroyed;
			bool bn = ReferenceEquals(b, null) || b.m_bDestroyed;
			if (an || bn)
				return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object o)
		{
			return o is Object ob ? this == ob : (o == null && m_bDestroyed);
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			EngineHost.ScheduleDestroy(obj, t);
		}

		public static void DestroyObject(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			EngineHost.KeepOnLoad(target);
		}

		public static Object Instantiate(Object original)
		{
			return EngineHost.Clone(original);
		}

	}
}
