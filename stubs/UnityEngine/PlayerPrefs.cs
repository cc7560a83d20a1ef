// Stand-in for the Unity engine: PlayerPrefs, kept in memory and in a file the host names, written on Save.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		// One value a key: its kind (i, f, s) and its text.
		private static readonly SortedDictionary<string, KeyValuePair<char, string>> s_Values = new SortedDictionary<string, KeyValuePair<char, string>>(StringComparer.Ordinal);
		private static string s_sFilePath;
		private static bool s_bLoaded;

		// Host side: the file the prefs are read from and written to on Save; null keeps them in memory only.
		public static string FilePath
		{
			get { return s_sFilePath; }
			set
			{
				s_sFilePath = value;
				s_Values.Clear();
				s_bLoaded = false;
			}
		}

		// Host side: every key with its value, sorted by key.
		public static List<KeyValuePair<string, string>> AllKeys()
		{
			Load();
			List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
			foreach (KeyValuePair<string, KeyValuePair<char, string>> e in s_Values)
				list.Add(new KeyValuePair<string, string>(e.Key, e.Value.Value));
			return list;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
		}

		public static void SetString(string key, string value)
		{
			Set(key, 's', value ?? "");
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			KeyValuePair<char, string> v;
			int i;
			if (Get(key, 'i', out v) && int.TryParse(v.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
				return i;
			return defaultValue;
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			KeyValuePair<char, string> v;
			return Get(key, 's', out v) ? v.Value : defaultValue;
		}

		public static bool HasKey(string key)
		{
			Load();
			return s_Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			Load();
			s_Values.Remove(key);
		}

		public static void DeleteAll()
		{
			Load();
			s_Values.Clear();
		}

		// Writes the file: one key a line, `key<TAB>kind<TAB>value` with tabs, newlines and backslashes escaped.
		public static void Save()
		{
			Load();
			// With no file path, Save writes nothing and the prefs last only for the run, unlike
			// Unity, whose Save always writes them to its persistent store.
			if (s_sFilePath == null)
				return;
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, KeyValuePair<char, string>> e in s_Values)
				sb.Append(Escape(e.Key)).Append('\t').Append(e.Value.Key).Append('\t').Append(Escape(e.Value.Value)).Append('\n');
			string dir = Path.GetDirectoryName(Path.GetFullPath(s_sFilePath));
			if (!string.IsNullOrEmpty(dir))
				Directory.CreateDirectory(dir);
			File.WriteAllText(s_sFilePath, sb.ToString());
		}

		internal static void ResetMemory()
		{
			s_Values.Clear();
			s_bLoaded = false;
		}

		private static void Set(string key, char kind, string value)
		{
			Load();
			s_Values[key] = new KeyValuePair<char, string>(kind, value);
		}

		private static bool Get(string key, char kind, out KeyValuePair<char, string> value)
		{
			Load();
			return s_Values.TryGetValue(key, out value) && value.Key == kind;
		}

		private static void Load()
		{
			if (s_bLoaded)
				return;
			s_bLoaded = true;
			if (s_sFilePath == null || !File.Exists(s_sFilePath))
				return;
			foreach (string line in File.ReadAllLines(s_sFilePath))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3 || parts[1].Length != 1)
					continue;
				s_Values[Unescape(parts[0])] = new KeyValuePair<char, string>(parts[1][0], Unescape(parts[2]));
			}
		}

		private static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		private static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}
	}
}
