using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example host's scenes with its own commands, as a player would, in a fresh data folder.
/// </summary>
public static class Session
{
	[ModuleInitializer]
	internal static void Init()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid());
		Application.dataPath = Application.persistentDataPath;
		Engine.builder = Scenes.Build;
	}

	/// <summary>
	/// Loads the level (none: goes on in the current one), runs the commands and returns what they printed.
	/// </summary>
	public static string Run(string level, params string[] commands)
	{
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		if (level != null)
		{
			Application.platform = RuntimePlatform.LinuxPlayer;
			Engine.Load(level);
		}
		foreach (string command in commands)
		{
			Host.Do(command);
		}
		return output.ToString();
	}

	public static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	public static string Texture(string button)
	{
		return Find(button).renderer.sharedMaterial.mainTexture.name;
	}
}
