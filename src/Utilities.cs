using UnityEngine;

/// <summary>
/// Store pages, sharing, and the end of the analytics session.
/// </summary>
public class Utilities
{
	public static void EndSessionLog()
	{
		// The analytics service is not rebuilt; its session end is only logged.
		Debug.Log("Analytics session ended");
	}

	public static void GotoRating()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=sollarix.flapfloppybird");
	}

	public static void ShowMoreApps()
	{
		Application.OpenURL("https://play.google.com/store/search?q=pub:sollarix");
	}

	public static void Share(string text)
	{
		Application.OpenURL("mailto:?body=" + System.Uri.EscapeDataString(text));
	}
}
