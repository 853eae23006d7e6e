// Stand-in for the TGAdsBar ad service, which is not rebuilt: a tap on the bar is logged and opens nothing.
using UnityEngine;

public class TGAdsBarController : MonoBehaviour
{
	public void TappedOnButton(string name)
	{
		Debug.Log("TGAdsBarController: tapped " + name);
	}
}
