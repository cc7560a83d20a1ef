// Stand-in for the Unity engine: Resources (text assets and placeholder prefabs from the Resources folder, blank art otherwise) and TextAsset.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		private static string s_sRoot;
		private static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

		// Host side: the Resources folder. By default the one beside Assembly-CSharp.csproj, found upwards
		// from the current directory or the program's directory.
		public static string ResourcesRoot
		{
			get
			{
				if (s_sRoot == null)
					s_sRoot = FindRoot(Directory.GetCurrentDirectory()) ?? FindRoot(AppContext.BaseDirectory);
				return s_sRoot;
			}
			set
			{
				s_sRoot = value;
				s_Cache.Clear();
			}
		}

		public static Object Load(string path)
		{
			return Load(path, null);
		}

		// A TextAsset from <path>.txt, a GameObject from <path>.prefab; missing art is a blank placeholder.
		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance == typeof(Object) ? null : systemTypeInstance;
			string key = path + "|" + (type == null ? "" : type.FullName);
			Object found;
			if (s_Cache.TryGetValue(key, out found) && found)
				return found;
			// Missing art gives a blank placeholder here, whereas Unity's Resources.Load returns
			// null when no asset exists at the path.
			found = LoadFile(path, type) ?? Placeholder(path, type);
			if (found != null)
				s_Cache[key] = found;
			return found;
		}

		/// <summary>
		/// Does nothing in this stub; Unity's version unloads assets that nothing references and
		/// returns an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets()
		{
		}

		internal static void ResetCache()
		{
			s_Cache.Clear();
		}

		private static string FindRoot(string start)
		{
			for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
			{
				if (File.Exists(Path.Combine(d.FullName, "Assembly-CSharp.csproj")) && Directory.Exists(Path.Combine(d.FullName, "Resources")))
					return Path.Combine(d.FullName, "Resources");
			}
			return null;
		}

		private static string FilePath(string path, string ext)
		{
			string root = ResourcesRoot;
			if (root == null)
				return null;
			string file = Path.Combine(root, path.Replace('\\', '/') + ext);
			return File.Exists(file) ? file : null;
		}

		private static Object LoadFile(string path, Type type)
		{
			string file;
			// Only a .txt file becomes a TextAsset here, while Unity also loads text assets from
			// other extensions such as .json, .xml, .csv and .bytes.
			if ((type == null || type.IsAssignableFrom(typeof(TextAsset))) && (file = FilePath(path, ".txt")) != null)
			{
				TextAsset asset = new TextAsset(File.ReadAllText(file));
				asset.name = LastPart(path);
				return asset;
			}
			if ((type == null || type.IsAssignableFrom(typeof(GameObject))) && (file = FilePath(path, ".prefab")) != null)
				return ParsePrefab(LastPart(path), File.ReadAllLines(file), file);
			return null;
		}

		private static string LastPart(string path)
		{
			int slash = path.LastIndexOf('/');
			return slash < 0 ? path : path.Substring(slash + 1);
		}

		// Blank art: a typed load of a texture, material, audio clip, mesh or GameObject; an untyped load gives a 64x64 texture.
		private static Object Placeholder(string path, Type type)
		{
			Object blank;
			if (type == null || type.IsAssignableFrom(typeof(Texture2D)))
				blank = new Texture2D(64, 64);
			else if (type == typeof(GameObject))
				blank = new GameObject(true);
			else if (type == typeof(Mesh))
				blank = new Mesh();
			else if (typeof(Material).IsAssignableFrom(type) || typeof(AudioClip).IsAssignableFrom(type))
				blank = (Object)Activator.CreateInstance(type, true);
			else
				return null;
			blank.name = LastPart(path);
			return blank;
		}

		// ---- placeholder prefab text: `path | tag | Component field=value field2=value, Component2 ...` ----

		private static GameObject ParsePrefab(string name, string[] lines, string file)
		{
			Dictionary<string, GameObject> byPath = new Dictionary<string, GameObject>();
			GameObject root = new GameObject(true);
			root.name = name;
			byPath["."] = root;
			for (int n = 0; n < lines.Length; n++)
			{
				string line = lines[n].Trim();
				if (line.Length == 0 || line.StartsWith("#"))
					continue;
				string[] parts = line.Split(new char[] { '|' }, 3);
				string goPath = parts[0].Trim();
				GameObject go = Node(root, byPath, goPath);
				if (parts.Length > 1 && parts[1].Trim().Length > 0)
					go.tag = parts[1].Trim();
				if (parts.Length > 2)
				{
					foreach (List<string> comp in SplitComponents(parts[2], file, n + 1))
						AddPrefabComponent(go, comp, file, n + 1);
				}
			}
			return root;
		}

		private static GameObject Node(GameObject root, Dictionary<string, GameObject> byPath, string path)
		{
			GameObject go;
			if (byPath.TryGetValue(path, out go))
				return go;
			int slash = path.LastIndexOf('/');
			GameObject parent = slash < 0 ? root : Node(root, byPath, path.Substring(0, slash));
			go = new GameObject(true);
			go.name = path.Substring(slash + 1);
			go.transform.m_Parent = parent.transform;
			parent.transform.m_Children.Add(go.transform);
			byPath[path] = go;
			return go;
		}

		// Components split on commas, each into words on blanks; "double quotes" keep a value's blanks and commas.
		private static List<List<string>> SplitComponents(string text, string file, int line)
		{
			List<List<string>> comps = new List<List<string>>();
			List<string> words = new List<string>();
			StringBuilder word = null;
			bool quoted = false;
			foreach (char c in text + ",")
			{
				if (quoted)
				{
					if (c == '"')
						quoted = false;
					else
						word.Append(c);
					continue;
				}
				if (c == '"')
				{
					if (word == null)
						word = new StringBuilder();
					quoted = true;
				}
				else if (c == ',' || char.IsWhiteSpace(c))
				{
					if (word != null)
						words.Add(word.ToString());
					word = null;
					if (c == ',' && words.Count > 0)
					{
						comps.Add(words);
						words = new List<string>();
					}
				}
				else
				{
					if (word == null)
						word = new StringBuilder();
					word.Append(c);
				}
			}
			if (quoted)
				throw new FormatException(file + ":" + line + ": unclosed quote");
			return comps;
		}

		private static void AddPrefabComponent(GameObject go, List<string> words, string file, int line)
		{
			Type type = EngineHost.FindType(words[0]);
			if (type == null)
				throw new FormatException(file + ":" + line + ": unknown component " + words[0]);
			Component c = go.GetComponent(type);
			if (c == null || !(c is Transform))
				c = go.AddComponent(type);
			for (int i = 1; i < words.Count; i++)
			{
				int eq = words[i].IndexOf('=');
				if (eq <= 0)
					throw new FormatException(file + ":" + line + ": expected field=value, got " + words[i]);
				SetMember(c, words[i].Substring(0, eq), words[i].Substring(eq + 1), file, line);
			}
		}

		private static void SetMember(Component c, string name, string value, string file, int line)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (Type t = c.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, flags | BindingFlags.DeclaredOnly);
				if (f != null)
				{
					f.SetValue(c, Convert(value, f.FieldType, file, line));
					return;
				}
				PropertyInfo p = t.GetProperty(name, flags | BindingFlags.DeclaredOnly);
				if (p != null && p.CanWrite)
				{
					p.SetValue(c, Convert(value, p.PropertyType, file, line));
					return;
				}
			}
			throw new FormatException(file + ":" + line + ": " + c.GetType().Name + " has no field " + name);
		}

		private static object Convert(string value, Type type, string file, int line)
		{
			CultureInfo inv = CultureInfo.InvariantCulture;
			if (type == typeof(string))
				return value;
			if (type == typeof(int))
				return int.Parse(value, inv);
			if (type == typeof(long))
				return long.Parse(value, inv);
			if (type == typeof(float))
				return float.Parse(value, inv);
			if (type == typeof(double))
				return double.Parse(value, inv);
			if (type == typeof(bool))
				return bool.Parse(value);
			if (type.IsEnum)
				return Enum.Parse(type, value);
			if (type == typeof(Vector3))
			{
				string[] v = value.Split(';');
				return new Vector3(float.Parse(v[0], inv), float.Parse(v[1], inv), float.Parse(v[2], inv));
			}
			if (typeof(Object).IsAssignableFrom(type))
				return Load(value, type);
			throw new FormatException(file + ":" + line + ": cannot read a " + type.Name + " from " + value);
		}
	}

	public class TextAsset : Object
	{
		private readonly string m_sText;

		internal TextAsset(string text)
		{
			m_sText = text;
		}

		public string text
		{
			get { return m_sText; }
		}
	}
}
