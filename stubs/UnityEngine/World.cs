// Stand-in for the Unity engine: the single scene world behind EngineHost (objects, lifecycle, messages, coroutines).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		private const BindingFlags InstanceAll = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		private static readonly List<GameObject> s_Objects = new List<GameObject>();
		private static readonly List<Object> s_PendingDestroy = new List<Object>();
		private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		private static readonly Dictionary<string, MethodInfo[]> s_MethodCache = new Dictionary<string, MethodInfo[]>();
		private static readonly Dictionary<string, Type> s_TypeCache = new Dictionary<string, Type>();
		private static readonly Dictionary<Type, FieldInfo[]> s_FieldCache = new Dictionary<Type, FieldInfo[]>();

		internal static void Register(GameObject go)
		{
			s_Objects.Add(go);
		}

		internal static bool InScene(GameObject go)
		{
			return go != null && !go.m_bPrefab && !go.m_bDestroyed && go.activeInHierarchy;
		}

		private static bool IsLive(Component c)
		{
			if (c.m_bDestroyed || !InScene(c.m_GameObject))
				return false;
			Behaviour b = c as Behaviour;
			return b == null || b.m_bEnabled;
		}

		// ---- methods found by reflection, private ones too ----

		// Every method of that name on the type or its bases, nearest first.
		internal static MethodInfo[] FindMethods(Type type, string name)
		{
			string key = type.FullName + "::" + name;
			MethodInfo[] found;
			if (s_MethodCache.TryGetValue(key, out found))
				return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(InstanceAll))
				{
					if (m.Name == name && !m.IsGenericMethodDefinition)
						list.Add(m);
				}
			}
			found = list.ToArray();
			s_MethodCache[key] = found;
			return found;
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			foreach (MethodInfo m in FindMethods(type, name))
			{
				if (m.GetParameters().Length == 0)
					return m;
			}
			return null;
		}

		private static void Call(Component c, string name)
		{
			MethodInfo m = FindMethod(c.GetType(), name);
			if (m == null)
				return;
			IEnumerator routine = Invoke(c, m, null) as IEnumerator;
			if (routine != null && c is MonoBehaviour)
				StartCoroutine((MonoBehaviour)c, routine);
		}

		/// <summary>
		/// An exception thrown by the called method goes on to the caller here, so one failing
		/// Awake, OnEnable or message can stop the rest; Unity logs such an exception and goes on
		/// with the other components.
		/// </summary>
		private static object Invoke(object target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		// A type by name (short or full) across the loaded assemblies.
		internal static Type FindType(string name)
		{
			Type found;
			if (s_TypeCache.TryGetValue(name, out found))
				return found;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try
				{
					types = a.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types;
				}
				foreach (Type t in types)
				{
					if (t != null && (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t))
					{
						found = t;
						break;
					}
				}
				if (found != null)
					break;
			}
			if (found != null)
				s_TypeCache[name] = found;
			return found;
		}

		// ---- components and activity ----

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == null)
			{
				Debug.LogError("AddComponent: unknown component type");
				return null;
			}
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (req.m_Type0 != null && go.GetComponent(req.m_Type0) == null)
					AddComponent(go, req.m_Type0);
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = go;
			go.m_Components.Add(c);
			if (InScene(go))
				Wake(c);
			return c;
		}

		// Awake once the object is active, then OnEnable when it goes live.
		private static void Wake(Component c)
		{
			if (c.m_bDestroyed || !InScene(c.m_GameObject))
				return;
			if (!c.m_bAwoken)
			{
				c.m_bAwoken = true;
				Call(c, "Awake");
			}
			UpdateLive(c);
		}

		private static void UpdateLive(Component c)
		{
			bool live = IsLive(c);
			if (live == c.m_bLive)
				return;
			c.m_bLive = live;
			if (!(c is MonoBehaviour))
				return;
			if (live)
			{
				Call(c, "OnEnable");
			}
			else
			{
				Call(c, "OnDisable");
				if (!InScene(c.m_GameObject))
					s_Coroutines.RemoveAll(r => r.m_Owner == c);
			}
		}

		private static void CollectTree(GameObject go, List<Component> list)
		{
			list.AddRange(go.m_Components);
			foreach (Transform child in go.transform.m_Children)
				CollectTree(child.gameObject, list);
		}

		private static void RefreshTree(GameObject go)
		{
			List<Component> list = new List<Component>();
			CollectTree(go, list);
			foreach (Component c in list)
			{
				if (c.m_bDestroyed)
					continue;
				if (InScene(c.m_GameObject))
					Wake(c);
				else
					UpdateLive(c);
			}
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.m_bActiveSelf == value)
				return;
			go.m_bActiveSelf = value;
			RefreshTree(go);
		}

		internal static void SetActiveRecursively(GameObject go, bool value)
		{
			SetFlagTree(go, value);
			RefreshTree(go);
		}

		private static void SetFlagTree(GameObject go, bool value)
		{
			go.m_bActiveSelf = value;
			foreach (Transform child in go.transform.m_Children)
				SetFlagTree(child.gameObject, value);
		}

		internal static void SetEnabled(Behaviour b, bool value)
		{
			if (b.m_bEnabled == value)
				return;
			b.m_bEnabled = value;
			if (b.m_GameObject != null)
				Wake(b);
		}

		// ---- destroying ----

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			if (ReferenceEquals(obj, null) || obj.m_bDestroyed)
				return;
			float at = Time.time + Math.Max(0f, delay);
			if (obj.m_fDestroyAt >= 0f && obj.m_fDestroyAt <= at)
				return;
			obj.m_fDestroyAt = at;
			if (!s_PendingDestroy.Contains(obj))
				s_PendingDestroy.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.m_bDestroyed)
				return;
			s_PendingDestroy.Remove(obj);
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in new List<Transform>(go.transform.m_Children))
					DestroyNow(child.gameObject);
				foreach (Component c in new List<Component>(go.m_Components))
					DestroyComponent(c);
				if (go.transform.m_Parent != null)
					go.transform.m_Parent.m_Children.Remove(go.transform);
				go.transform.m_Parent = null;
				go.m_bDestroyed = true;
				s_Objects.Remove(go);
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				if (comp is Transform)
				{
					Debug.LogError("Destroying the transform component is not allowed.");
					return;
				}
				DestroyComponent(comp);
				comp.m_GameObject.m_Components.Remove(comp);
				return;
			}
			obj.m_bDestroyed = true;
		}

		private static void DestroyComponent(Component c)
		{
			if (c.m_bLive)
			{
				c.m_bLive = false;
				if (c is MonoBehaviour)
					Call(c, "OnDisable");
			}
			if (c.m_bAwoken && c is MonoBehaviour)
				Call(c, "OnDestroy");
			s_Coroutines.RemoveAll(r => r.m_Owner == c);
			c.m_bDestroyed = true;
		}

		internal static void KeepOnLoad(Object target)
		{
			if (ReferenceEquals(target, null))
				return;
			Component c = target as Component;
			GameObject go = c != null ? c.m_GameObject : target as GameObject;
			// For a child object this keeps the root of its hierarchy; Unity keeps nothing in that
			// case and only logs a warning, since it accepts only root objects or components on
			// them.
			if (go != null)
				go.transform.root.gameObject.m_bKeep = true;
			else
				target.m_bKeep = true;
		}

		private static void ProcessDestroys()
		{
			foreach (Object obj in new List<Object>(s_PendingDestroy))
			{
				if (obj.m_fDestroyAt <= Time.time + 1e-5f)
					DestroyNow(obj);
			}
		}

		// ---- finding ----

		// By name, or by path "a/b/c" from a root ("/a/b" too); active objects only.
		internal static GameObject FindGameObject(string name)
		{
			if (name == null)
				return null;
			if (name.Contains("/"))
			{
				string path = name.TrimStart('/');
				int slash = path.IndexOf('/');
				string rootName = slash < 0 ? path : path.Substring(0, slash);
				foreach (GameObject go in s_Objects)
				{
					if (go.transform.m_Parent != null || go.name != rootName || !go.m_bActiveSelf)
						continue;
					if (slash < 0)
						return go;
					Transform t = go.transform.Find(path.Substring(slash + 1));
					if (t != null && t.gameObject.activeInHierarchy)
						return t.gameObject;
				}
				return null;
			}
			foreach (GameObject go in s_Objects)
			{
				if (go.name == name && go.activeInHierarchy)
					return go;
			}
			return null;
		}

		internal static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that no object has gives an empty array in this stub; Unity throws when the
			// tag is not defined in the project.
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in s_Objects)
			{
				if (go.tag == tag && go.activeInHierarchy)
					list.Add(go);
			}
			return list.ToArray();
		}

		// ---- messages ----

		internal static void SendMessage(GameObject go, string methodName, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			// Inactive objects get no messages.
			foreach (Component c in InScene(go) ? new List<Component>(go.m_Components) : new List<Component>())
			{
				if (c.m_bDestroyed || !(c is MonoBehaviour))
					continue;
				MethodInfo target = null;
				object[] args = null;
				foreach (MethodInfo m in FindMethods(c.GetType(), methodName))
				{
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0)
					{
						if (target == null)
						{
							target = m;
							args = null;
						}
					}
					else if (ps.Length == 1 && hasValue && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
					{
						target = m;
						args = new object[] { value };
						break;
					}
				}
				if (target == null)
					continue;
				received = true;
				IEnumerator routine = Invoke(c, target, args) as IEnumerator;
				if (routine != null)
					StartCoroutine((MonoBehaviour)c, routine);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine();
			co.m_Owner = owner;
			co.m_Stack.Push(routine);
			s_Coroutines.Add(co);
			Step(co);
			return co;
		}

		private static bool Ready(Coroutine co)
		{
			object w = co.m_Wait;
			if (w == null)
				return FrameCount > co.m_iYieldFrame;
			if (w is WaitForSeconds)
				return Time.time + 1e-5f >= co.m_fWaitUntil;
			if (w is Coroutine)
				return ((Coroutine)w).m_bDone;
			if (w is WWW)
				return ((WWW)w).isDone;
			// Any other yielded value resumes on a later frame here; in Unity, WaitForEndOfFrame
			// resumes near the end of the same frame.
			return FrameCount > co.m_iYieldFrame;
		}

		// Runs the routine to its next yield.
		private static void Step(Coroutine co)
		{
			while (co.m_Stack.Count > 0)
			{
				IEnumerator top = co.m_Stack.Peek();
				if (!top.MoveNext())
				{
					co.m_Stack.Pop();
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator)
				{
					co.m_Stack.Push((IEnumerator)y);
					continue;
				}
				co.m_Wait = y;
				co.m_iYieldFrame = FrameCount;
				WaitForSeconds wait = y as WaitForSeconds;
				if (wait != null)
					co.m_fWaitUntil = Time.time + wait.m_fSeconds;
				return;
			}
			co.m_bDone = true;
			s_Coroutines.Remove(co);
		}

		private static void RunCoroutines()
		{
			foreach (Coroutine co in new List<Coroutine>(s_Coroutines))
			{
				if (co.m_bDone || !s_Coroutines.Contains(co))
					continue;
				if (co.m_Owner.m_bDestroyed || !InScene(co.m_Owner.m_GameObject))
					continue;
				if (Ready(co))
					Step(co);
			}
		}

		// ---- cloning ----

		internal static Object Clone(Object original)
		{
			if (ReferenceEquals(original, null))
				throw new ArgumentException("The Object you want to instantiate is null.");
			Component comp = original as Component;
			GameObject src = comp != null ? comp.m_GameObject : original as GameObject;
			if (src == null)
			{
				Object copy = (Object)MemberwiseCopy(original);
				copy.m_bDestroyed = false;
				copy.m_fDestroyAt = -1f;
				copy.m_bKeep = false;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
			List<Component> made = new List<Component>();
			GameObject root = CloneTree(src, map, made);
			root.name = src.name + "(Clone)";
			root.transform.m_LocalPosition = src.transform.position;
			root.transform.m_LocalRotation = src.transform.rotation;
			foreach (Component c in made)
			{
				Remap(c, map);
				c.EngineCloned();
			}
			RefreshTree(root);
			return comp != null ? map[comp] : root;
		}

		private static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<Component> made)
		{
			GameObject go = new GameObject(false);
			go.name = src.name;
			go.tag = src.tag;
			go.m_bActiveSelf = src.m_bActiveSelf;
			map[src] = go;
			Transform t = go.transform;
			t.m_LocalPosition = src.transform.m_LocalPosition;
			t.m_LocalRotation = src.transform.m_LocalRotation;
			t.m_LocalScale = src.transform.m_LocalScale;
			map[src.transform] = t;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_bDestroyed)
					continue;
				// Copies every field, private and non-serialized ones included, unlike Unity's
				// Instantiate, which copies only serialized fields and leaves the rest at their
				// initial values.
				Component copy = (Component)MemberwiseCopy(c);
				copy.m_GameObject = go;
				copy.m_bAwoken = false;
				copy.m_bStarted = false;
				copy.m_bLive = false;
				copy.m_fDestroyAt = -1f;
				copy.m_bKeep = false;
				go.m_Components.Add(copy);
				map[c] = copy;
				made.Add(copy);
			}
			foreach (Transform child in src.transform.m_Children)
			{
				GameObject cc = CloneTree(child.gameObject, map, made);
				cc.transform.m_Parent = t;
				t.m_Children.Add(cc.transform);
			}
			return go;
		}

		private static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		private static object MemberwiseCopy(object o)
		{
			return s_MemberwiseClone.Invoke(o, null);
		}

		private static FieldInfo[] AllFields(Type type)
		{
			FieldInfo[] found;
			if (s_FieldCache.TryGetValue(type, out found))
				return found;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(InstanceAll))
				{
					if (!f.IsInitOnly && !f.IsLiteral)
						list.Add(f);
				}
			}
			found = list.ToArray();
			s_FieldCache[type] = found;
			return found;
		}

		// References to objects inside the cloned tree point to their clones; arrays, lists and dictionaries
		// are the copy's own, not shared with the original.
		private static void Remap(Component c, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in AllFields(c.GetType()))
			{
				object v = f.GetValue(c);
				if (v == null)
					continue;
				Object o = v as Object;
				if (o != null)
				{
					Object to;
					if (map.TryGetValue(o, out to))
						f.SetValue(c, to);
					continue;
				}
				Array arr = v as Array;
				if (arr != null)
				{
					Array copy = (Array)arr.Clone();
					for (int i = 0; typeof(Object).IsAssignableFrom(arr.GetType().GetElementType()) && i < arr.Length; i++)
					{
						Object e = arr.GetValue(i) as Object;
						Object to;
						if (e != null && map.TryGetValue(e, out to))
							copy.SetValue(to, i);
					}
					f.SetValue(c, copy);
					continue;
				}
				Type g = v.GetType().IsGenericType ? v.GetType().GetGenericTypeDefinition() : null;
				// The new list or dictionary holds the same elements, so Objects inside it still
				// point at the originals; Unity remaps references to objects of the cloned
				// hierarchy inside serialized lists.
				if (g == typeof(List<>) || g == typeof(Dictionary<,>))
					f.SetValue(c, Activator.CreateInstance(v.GetType(), v));
			}
		}

		private sealed class ReferenceComparer : IEqualityComparer<Object>
		{
			public static readonly ReferenceComparer Instance = new ReferenceComparer();

			public bool Equals(Object a, Object b)
			{
				return ReferenceEquals(a, b);
			}

			public int GetHashCode(Object o)
			{
				return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o);
			}
		}

		// ---- the frame ----

		private static List<Component> LiveComponents()
		{
			List<Component> list = new List<Component>();
			foreach (GameObject go in new List<GameObject>(s_Objects))
			{
				if (!InScene(go))
					continue;
				foreach (Component c in go.m_Components)
				{
					if (IsLive(c))
						list.Add(c);
				}
			}
			return list;
		}

		private static void CallAll(List<Component> list, string name)
		{
			foreach (Component c in list)
			{
				if (c.m_bStarted && IsLive(c) && c is MonoBehaviour)
					Call(c, name);
			}
		}
	}
}
