// Stand-in for UnityEngine.PlayerPrefs: keys kept in PlayerPrefs.json under Application.persistentDataPath, written on Save.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		sealed class Store
		{
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;
		static string loadedFrom;

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
		}

		static Store Current
		{
			get
			{
				string path = FilePath;
				// A change of Application.persistentDataPath reloads from the new file and drops
				// unsaved keys; Unity keeps its preferences apart from that folder.
				if (store == null || loadedFrom != path)
				{
					store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
					loadedFrom = path;
				}
				return store;
			}
		}

		public static bool HasKey(string key)
		{
			return Current.strings.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			Current.strings.Remove(key);
		}

		public static void SetString(string key, string value)
		{
			Current.strings[key] = value;
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			string value;
			return Current.strings.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void Save()
		{
			if (store == null)
				return;
			Directory.CreateDirectory(Path.GetDirectoryName(loadedFrom));
			File.WriteAllText(loadedFrom, JsonSerializer.Serialize(store));
		}

		internal static void Reset()
		{
			store = null;
			loadedFrom = null;
		}
	}
}
