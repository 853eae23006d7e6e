// The example host: it plays the engine's part for the game's scripts. It builds each scene's objects
// in code (Scenes), runs frames, and reads the player's input from standard input, one command a line.
using System;
using System.Globalization;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
	public static void Main()
	{
		Engine.builder = Scenes.Build;
		Engine.Load("Menu");
		Console.WriteLine("scene: Menu (commands: tap [NAME], down NAME, up NAME, key NAME, wait SECONDS, type TEXT, look)");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Host.Do(line);
		}
		Engine.Quit();
	}
}

public static class Host
{
	/// <summary>
	/// Runs one command. A scene just built first gets two frames to start (and to pass the
	/// menu's blank interstitial), as it would while the player looks at it.
	/// </summary>
	public static void Do(string line)
	{
		while (Engine.frames < 2)
		{
			Engine.Frame();
		}
		string level = Engine.level;
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		float seconds;
		KeyCode key;
		if (words.Length == 0)
		{
			return;
		}
		else if (words[0] == "tap" && Point(arg) is Vector3 p)
		{
			Press(p, TouchPhase.Began);
			Press(p, TouchPhase.Ended);
		}
		else if ((words[0] == "down" || words[0] == "up") && Point(arg) is Vector3 q)
		{
			Press(q, words[0] == "down" ? TouchPhase.Began : TouchPhase.Ended);
		}
		else if (words[0] == "key" && Enum.TryParse(arg, out key))
		{
			Input.keysDown.Add(key);
			Engine.Frame();
		}
		else if (words[0] == "wait" && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
		{
			for (float t = Time.deltaTime / 2; t < seconds; t += Time.deltaTime)
			{
				Engine.Frame();
			}
		}
		else if (words[0] == "type" && Engine.keyboard == null)
		{
			Console.WriteLine("no keyboard is open");
		}
		else if (words[0] == "type")
		{
			Engine.keyboard.text = arg;
			Engine.keyboard.done = true;
			Engine.Frame();
		}
		else if (words[0] == "look")
		{
			Look();
		}
		else if (words[0] != "tap" && words[0] != "down" && words[0] != "up")
		{
			Console.WriteLine("unknown command or value: " + line.Trim());
		}
		if (Engine.level != level)
		{
			Console.WriteLine("scene: " + Engine.level);
		}
	}

	/// <summary>
	/// The screen point of the newest active object of that name, or the screen's centre for no name.
	/// </summary>
	static Vector3? Point(string name)
	{
		if (name == "")
		{
			return new Vector3(Camera.screenWidth / 2, Camera.screenHeight / 2, 0);
		}
		Transform found = null;
		foreach (Transform t in Object.FindObjectsOfType<Transform>())
		{
			if (t.name == name)
			{
				found = t;
			}
		}
		if (found == null)
		{
			Console.WriteLine("no object named " + name);
			return null;
		}
		return Camera.main.WorldToScreenPoint(found.position);
	}

	/// <summary>
	/// One frame with the mouse button, or on a touch platform the first touch, going down or up.
	/// </summary>
	static void Press(Vector3 point, TouchPhase phase)
	{
		if (Application.platform == RuntimePlatform.LinuxPlayer)
		{
			Input.mousePosition = point;
			Input.mouseDown = phase == TouchPhase.Began;
			Input.mouseUp = phase == TouchPhase.Ended;
		}
		else
		{
			Input.touches = new[] { new Touch { phase = phase, position = new Vector2(point.x, point.y) } };
		}
		Engine.Frame();
	}

	static void Look()
	{
		Console.WriteLine("scene: " + Engine.level);
		foreach (GameObject button in GameObject.FindGameObjectsWithTag("Button"))
		{
			Texture texture = button.renderer.sharedMaterial.mainTexture;
			Console.WriteLine("button " + button.name + " shows " + (texture ? texture.name : "nothing"));
		}
		foreach (TextMesh text in Object.FindObjectsOfType<TextMesh>())
		{
			if (text.renderer.enabled)
			{
				Console.WriteLine("text " + text.name + ": " + text.text);
			}
		}
	}
}
