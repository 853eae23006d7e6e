/*
 * Caches the sound setting in a static int where -1 means unread, so the first query loads the
 * stored SoundDisabled flag; setting the value writes and flushes it.
 */
using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class SoundManager : MonoBehaviour {

	private static int soundEnabled = -1;

	public static bool IsSoundEnabled()
	{
		if ( soundEnabled == -1 )
		{
			soundEnabled = (PlayerPrefs.GetBool("SoundDisabled")==true)?0:1;
		}

		return (soundEnabled==1)?true:false;
	}

	public static void SetSoundEnabled(bool bEnabled)
	{
		soundEnabled = (bEnabled==true)?1:0;

		PlayerPrefs.SetBool("SoundDisabled",(bEnabled==true)?false:true);
		PlayerPrefs.Flush();
	}
}
