/*
 * Drives the main menu. Each frame it polls touch or mouse input, raycasts from the main camera,
 * and presses or releases objects tagged Button through their ButtonState. A release acts only on
 * a button still marked pressed, and then dispatches on the object's name to help, leaderboard,
 * play, sound or ad actions. m_bPause is set when an overlay screen is spawned or a full-screen ad
 * starts, and it blocks input until ContinueFromPausedState or the ads-closed callback clears it.
 * Start registers this object as the ads delegate and OnDisable removes it.
 */
using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;
using Object = UnityEngine.Object;

public class MenuController : MonoBehaviour
{
	public	AudioClip m_buttonAudioClip;
	public GameObject	m_soundButton;
	public GameObject m_helpScreenPrefab;
	public GameObject m_loadingScreenPrefab;
	public GameObject m_ratingScreenPrefab;
	public TGAdsBarController m_adsBarController;
	
	bool	m_bPause;
	TGCustomAds m_customAds;
	bool		m_bFullScreenAdsShown;

	void Start()
	{
		// The ads component is looked up by tag only when none is set; if nothing carries the tag,
		// every ad path is skipped by its null check.
		if (m_customAds == null)
		{
			GameObject customAdsGameObject = GameObject.FindGameObjectWithTag("TGCustomAds");
			if (customAdsGameObject != null)
			{
				m_customAds = customAdsGameObject.GetComponent<TGCustomAds>();
			}
		}
		
		if (m_customAds != null)
		{

				m_customAds.SetDelegate(gameObject);
		}
		
		
		// Sound button state 2 shows sound on and state 1 shows it off; the menu's own AudioSource
		// follows the same setting.
		if ( SoundManager.IsSoundEnabled() )
		{
			m_soundButton.GetComponent<ButtonState>().SetState(2);
		}
		else
		{
			m_soundButton.GetComponent<ButtonState>().SetState(1);
		}

		if (SoundManager.IsSoundEnabled())
		{
			audio.Play();
		}
		else
		{
			audio.Stop();
		}
		
	}

	void OnDisable()
	{
		
			if (m_customAds != null)
			{
				m_customAds.SetDelegate(null);
			}
			
		
	}

	void Update()
	{
		if ( m_bPause == true )
		{
			return;	
		}

		// While the ads controller reports a full-screen ad on screen, input is ignored so taps do
		// not reach the menu behind it.
		if ( m_customAds != null && m_customAds.m_fullScreenAdsController.m_bAdsDisplaying == true )
		{
			return;
		}
		
		// Back or Home opens the rating screen and pauses input until ContinueFromPausedState is
		// called.
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
		{
			m_bPause = true;
			Instantiate( m_ratingScreenPrefab, m_ratingScreenPrefab.transform.position, m_ratingScreenPrefab.transform.rotation );
			return;
		}


		HandleTouchActions();
	}


	void HandleTouchActions()
	{
		// Mobile players read only the first touch; other platforms use the left mouse button,
		// which has no cancel phase.
		if ( Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WP8Player )
		{
			// touch test
			if ( Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began )
			{
				TouchDownAt( Input.GetTouch(0).position );
			}
			
			// touch test
			if ( Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended )
			{
				TouchUpAt( Input.GetTouch(0).position );
			}
			if ( Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Canceled )
			{
				TouchCanceled( Input.GetTouch(0).position );
			}
		}
		else
		{
			if ( Input.GetMouseButtonDown(0) )
			{
				TouchDownAt( Input.mousePosition );
			}
			
			// touch test
			if ( Input.GetMouseButtonUp(0) )
			{
				TouchUpAt( Input.mousePosition );
			}
		}
	}
	
	void TouchDownAt( Vector3 position )
	{
		Ray ray = Camera.main.ScreenPointToRay(position);
		RaycastHit hit;
		// The ray reaches 1000 units; a hit on a Button marks it pressed so TouchUpAt will act on
		// it, and the click plays at the camera's depth when sound is on.
		if ( Physics.Raycast(ray, out hit, 1000) )
		{
			if ( hit.transform.tag == "Button" )
			{
				ButtonState buttonState = hit.transform.GetComponent<ButtonState>();
				buttonState.TouchDown();
				if ( SoundManager.IsSoundEnabled() )
				{
					AudioSource.PlayClipAtPoint(m_buttonAudioClip, new Vector3( 0.0f, 0.0f, Camera.main.transform.position.z ) );
				}
			}
		}
	}
	
	void TouchUpAt( Vector3 position )
	{
		Ray ray = Camera.main.ScreenPointToRay(position);
		RaycastHit hit;
		if ( Physics.Raycast(ray, out hit, 1000) )
		{
			if ( hit.transform.tag == "Button" )
			{
				ButtonState buttonState = hit.transform.GetComponent<ButtonState>();
				// A release acts only if the touch began on this same button, because every
				// release clears all buttons below.
				if ( buttonState.m_bPressed == true )
				{
					if ( hit.transform.name == "HelpButton" )
					{
						m_bPause = true;
						Instantiate( m_helpScreenPrefab, m_helpScreenPrefab.transform.position, m_helpScreenPrefab.transform.rotation );
					}
					else if ( hit.transform.name == "LeaderboardButton" )
					{
						
						// ShowReplay is stored as 0 and flushed before the level changes.
						PlayerPrefs.SetInt("ShowReplay",0);
						PlayerPrefs.Flush();
						Application.LoadLevel("Leaderboard");
					}
					else if ( hit.transform.name == "PlayButton" )
					{
						// The loading overlay is spawned now and LaunchGamePlay runs 0.2 seconds
						// later via Invoke, so the overlay can be drawn before the scene load.
						Instantiate( m_loadingScreenPrefab, m_loadingScreenPrefab.transform.position, m_loadingScreenPrefab.transform.rotation );
						Invoke("LaunchGamePlay", 0.2f);
					}
					else if ( hit.transform.name ==	"SoundButton" )
					{
						// Flips the stored setting, then refreshes the button texture and the menu
						// music to match.
						SoundManager.SetSoundEnabled( !SoundManager.IsSoundEnabled() );

						if ( SoundManager.IsSoundEnabled() )
						{
							m_soundButton.GetComponent<ButtonState>().SetState(2);
						}
						else
						{
							m_soundButton.GetComponent<ButtonState>().SetState(1);
						}

						if (SoundManager.IsSoundEnabled())
						{
							audio.Play();
						}
						else
						{
							audio.Stop();
						}
					}
					else if ( hit.transform.name ==	"MoreFreeAppsButton" )
					{
						Utilities.ShowMoreApps();
					}
					else if ( hit.transform.name ==	"RateButton" )
					{
						Utilities.GotoRating();
					}
					else if ( m_adsBarController != null )
					{
						m_adsBarController.TappedOnButton(hit.transform.name);
					}
				}
			}
		}
	
		// Every release, hit or miss, returns all tagged buttons to released, so a button that was
		// pressed and then dragged off never stays pressed.
		GameObject[] buttons = GameObject.FindGameObjectsWithTag("Button");
		
		for (int i = 0; i < buttons.Length; i++)
		{
			ButtonState state = buttons[i].GetComponent<ButtonState>();
			if ( state != null )
			{
				state.TouchUp();	
			}
		}
	}
	
	/// <summary>
	/// A cancelled touch only releases all buttons, with no action dispatched.
	/// </summary>
	void TouchCanceled( Vector3 position )
	{
		GameObject[] buttons = GameObject.FindGameObjectsWithTag("Button");
		
		for (int i = 0; i < buttons.Length; i++)
		{
			ButtonState state = buttons[i].GetComponent<ButtonState>();
			if ( state != null )
			{
				state.TouchUp();	
			}
		}
	}
	
	void LaunchGamePlay()
	{
		// ShowHelp is set to 1 and flushed before GamePlay loads.
		PlayerPrefs.SetInt("ShowHelp",1);
		PlayerPrefs.Flush();
		Application.LoadLevel("GamePlay");
	}

	public void ContinueFromPausedState()
	{
		m_bPause = false;
	}
	
	public void OnCustomFullScreenAdsAvailableFromTGCustomAds()
	{
		// Only the first availability notice shows an interstitial; later notices during this
		// controller's life are ignored.
		if (m_bFullScreenAdsShown)
		{
			return;
		}
		
		if (m_customAds != null)
		{
			// The flag is set before showing, so a notice that arrives during ShowInterstitial
			// returns early.
			m_bFullScreenAdsShown = true;
			m_customAds.ShowInterstitial();
		}
	}
	
	public void OnCustomCustomFullScreenAdsStartedFromTGCustomAds()
	{
		// This will be called when CUSTOM ads controller has disabled the app's interactivity.
		
		m_bPause = true;
	}
	
	public void OnCustomCustomFullScreenAdsClosedFromTGCustomAds()
	{
		// This will be called when CUSTOM ads controller has enabled the app's interactivity.
		
		m_bPause = false;
		Debug.Log("OnCustomCustomFullScreenAdsClosedFromTGCustomAds");
	}
	
}
