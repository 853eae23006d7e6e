// Part of the engine stand-in (stubs/UnityEngine): the application, time, logging and resources. A scene
// change is handed to the host through Engine; an opened address is printed, not opened.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		LinuxPlayer,
		Android,
		IPhonePlayer,
		WP8Player
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "FlapFloppyBird");
		/// <summary>The folder that holds the Resources folder.</summary>
		public static string dataPath = AppContext.BaseDirectory;

		/// <summary>
		/// The frame is finished first; then the scene is destroyed and the host builds the level.
		/// </summary>
		public static void LoadLevel(string name)
		{
			Engine.m_nextLevel = name;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("open URL: " + url);
		}
	}

	public static class Time
	{
		public static float deltaTime = 0.02f;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>
		/// A TextAsset from the file of that name, with any extension, in dataPath/Resources; null
		/// where there is none.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			string folder = Path.Combine(Application.dataPath, "Resources");
			string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, path + ".*") : new string[0];
			if (systemTypeInstance != typeof(TextAsset) || files.Length == 0)
			{
				return null;
			}
			return new TextAsset { name = path, text = File.ReadAllText(files[0]) };
		}
	}
}
