// Replacement for PreviewLabs.PlayerPrefs, outside code that no package registry serves. Values live in
// memory, are loaded from one file under Application.persistentDataPath on first use and are written
// there by Flush, so they outlive a restart of the program.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> m_values;

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (m_values == null)
				{
					m_values = File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
						: new Dictionary<string, string>();
				}
				return m_values;
			}
		}

		/// <summary>
		/// Null for a key never stored.
		/// </summary>
		public static string GetString(string key)
		{
			string value;
			return Values.TryGetValue(key, out value) ? value : null;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
		}

		public static int GetInt(string key)
		{
			int value;
			int.TryParse(GetString(key), out value);
			return value;
		}

		public static void SetInt(string key, int value)
		{
			SetString(key, value.ToString());
		}

		public static bool GetBool(string key)
		{
			return GetString(key) == bool.TrueString;
		}

		public static void SetBool(string key, bool value)
		{
			SetString(key, value.ToString());
		}

		public static void Flush()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}
	}
}
