// Stand-in for the TGCustomAds ad service, which is not rebuilt: its interstitial is blank. It speaks to
// its delegate as the controllers expect, by SendMessage of their ...FromTGCustomAds methods.
using UnityEngine;

public class TGCustomFullScreenAdsController
{
	public bool m_bAdsDisplaying;
}

public class TGCustomAds : MonoBehaviour
{
	public TGCustomFullScreenAdsController m_fullScreenAdsController = new TGCustomFullScreenAdsController();

	GameObject m_delegate;
	bool m_bAnnounce;
	bool m_bJustShown;

	public void SetDelegate(GameObject adsDelegate)
	{
		m_delegate = adsDelegate;
		m_bAnnounce = adsDelegate != null;
	}

	public void ShowInterstitial()
	{
		Debug.Log("TGCustomAds: blank interstitial shown");
		m_fullScreenAdsController.m_bAdsDisplaying = true;
		m_bJustShown = true;
		Tell("OnCustomCustomFullScreenAdsStartedFromTGCustomAds");
	}

	/// <summary>
	/// The first frame after a delegate is set says an interstitial is available; a shown one closes
	/// on the next frame.
	/// </summary>
	void Update()
	{
		if (m_fullScreenAdsController.m_bAdsDisplaying && !m_bJustShown)
		{
			m_fullScreenAdsController.m_bAdsDisplaying = false;
			Tell("OnCustomCustomFullScreenAdsClosedFromTGCustomAds");
		}
		else if (m_bAnnounce)
		{
			m_bAnnounce = false;
			Tell("OnCustomFullScreenAdsAvailableFromTGCustomAds");
		}
		m_bJustShown = false;
	}

	void Tell(string message)
	{
		if (m_delegate != null)
		{
			m_delegate.SendMessage(message);
		}
	}
}
