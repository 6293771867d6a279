// Stand-in for Unity's PlayerPrefs and the PlayerPrefsX helper: saved settings kept in a plain
// key=value text file, PlayerPrefs.txt in the working folder, read on first use and written by Save.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		const string FilePath = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs
		{
			get
			{
				if (prefs != null)
					return prefs;
				prefs = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
						if (line.Contains('='))
							prefs[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
				return prefs;
			}
		}

		public static bool HasKey(string key) => Prefs.ContainsKey(key);
		public static int GetInt(string key) => Prefs.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0;
		public static void SetInt(string key, int value) => Prefs[key] = value.ToString();
		public static string GetString(string key) => Prefs.TryGetValue(key, out string v) ? v : "";
		public static void SetString(string key, string value) => Prefs[key] = value;
		public static void DeleteAll() => Prefs.Clear();
		public static void Save() => File.WriteAllLines(FilePath, Prefs.Select(p => p.Key + "=" + p.Value));
	}
}

/// <summary>Int arrays stored as comma-separated PlayerPrefs strings.</summary>
public static class PlayerPrefsX
{
	public static void SetIntArray(string key, int[] intArray) => UnityEngine.PlayerPrefs.SetString(key, string.Join(",", intArray));

	public static int[] GetIntArray(string key)
	{
		string s = UnityEngine.PlayerPrefs.GetString(key);
		return s == "" ? new int[0] : s.Split(',').Select(int.Parse).ToArray();
	}
}
