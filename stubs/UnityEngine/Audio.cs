// Part of the engine stand-in (stubs/UnityEngine): sound, with no sound device; each play or stop
// prints one line naming the clip.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;

		public void Play()
		{
			Console.WriteLine("music plays: " + clip?.name);
		}

		public void Stop()
		{
			Console.WriteLine("music stops: " + clip?.name);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Console.WriteLine("sound: " + clip?.name);
		}
	}
}
