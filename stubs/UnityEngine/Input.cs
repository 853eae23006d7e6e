// Part of the engine stand-in (stubs/UnityEngine): the input of one frame, set by the host before
// Engine.Frame and cleared after it, and the on-screen keyboard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Escape,
		Home,
		Menu
	}

	public enum TouchPhase
	{
		Began,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseDown;
		public static bool mouseUp;
		public static List<KeyCode> keysDown = new List<KeyCode>();
		public static Touch[] touches = new Touch[0];

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouseDown;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && mouseUp;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		internal static void Clear()
		{
			mouseDown = false;
			mouseUp = false;
			keysDown.Clear();
			touches = new Touch[0];
		}
	}

	/// <summary>
	/// The host types into the keyboard that Open opened last (Engine.keyboard) and sets done.
	/// </summary>
	public class TouchScreenKeyboard
	{
		public string text;
		public bool done;

		public static TouchScreenKeyboard Open(string text)
		{
			Console.WriteLine("keyboard opens with: " + text);
			Engine.keyboard = new TouchScreenKeyboard { text = text };
			return Engine.keyboard;
		}
	}
}
