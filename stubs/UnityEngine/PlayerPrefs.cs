// Stand-in of the Unity engine: PlayerPrefs, kept in the text file Host.PrefsPath names.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>Read from the file on first use; Save writes it. Each line: key, tab, type letter and value.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_Values;

		internal static void Forget() { s_Values = null; }

		static Dictionary<string, string> Values
		{
			get
			{
				if (s_Values == null)
				{
					s_Values = new Dictionary<string, string>();
					if (File.Exists(Host.PrefsPath))
						foreach (string line in File.ReadAllLines(Host.PrefsPath))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0)
								s_Values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
						}
				}
				return s_Values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out string v) && v[0] == 'i' && int.TryParse(v.Substring(1), out int i) ? i : defaultValue;
		}

		public static void SetInt(string key, int value) { Values[key] = "i" + value; }

		public static string GetString(string key, string defaultValue = "")
		{
			return Values.TryGetValue(key, out string v) && v[0] == 's' ? v.Substring(1) : defaultValue;
		}

		public static void SetString(string key, string value) { Values[key] = "s" + value; }

		/// <summary>
		/// Only Save writes the file in this stub, so values set since the last Save are lost if
		/// the cache is dropped; Unity also writes the preferences on its own when the application
		/// quits.
		/// </summary>
		public static void Save()
		{
			var sb = new StringBuilder();
			foreach (var pair in Values)
				sb.Append(Escape(pair.Key)).Append('\t').Append(Escape(pair.Value)).Append('\n');
			File.WriteAllText(Host.PrefsPath, sb.ToString());
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					c = s[++i];
					c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
				}
				sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
