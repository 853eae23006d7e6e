using UnityEngine;
#if H2_AMAZON
using PreviewLabs;
#endif

public class PauseScreenController : MonoBehaviour
{
	public	AudioClip m_buttonAudioClip;
	public GameObject	m_soundButton;

	// Use this for initialization
	void Start ()
	{
		if ( SoundManager.IsSoundEnabled() )
		{
			m_soundButton.GetComponent<ButtonState>().SetState(2);
		}
		else
		{
			m_soundButton.GetComponent<ButtonState>().SetState(1);
		}
	}
	

	void Update()
	{
	
		if (Input.GetKeyDown(KeyCode.Escape))
		{
	
			GameObject gameController = GameObject.FindGameObjectWithTag("GameController");
			if ( gameController )
			{
				gameController.GetComponent<GameController>().ContinueFromPausedState();
			}
			DestroyObject(gameObject);
			return;
		}

		HandleTouchActions();
	}

	void HandleTouchActions()
	{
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
				if ( buttonState.m_bPressed == true )
				{
					if ( hit.transform.name == "ContinueButton" )
					{
	
						GameObject gameController = GameObject.FindGameObjectWithTag("GameController");
						if ( gameController )
						{
							gameController.GetComponent<GameController>().ContinueFromPausedState();
						}
						DestroyObject(gameObject, 0.1f);
						return;
					}
					else if ( hit.transform.name == "MenuButton" )
					{
						Application.LoadLevel("Menu");
					}
					else if ( hit.transform.name == "SoundButton" )
					{
						SoundManager.SetSoundEnabled( !SoundManager.IsSoundEnabled() );

						if ( SoundManager.IsSoundEnabled() )
						{
							m_soundButton.GetComponent<ButtonState>().SetState(2);
						}
						else
						{
							m_soundButton.GetComponent<ButtonState>().SetState(1);
						}
					
						GameObject gameController = GameObject.FindGameObjectWithTag("GameController");
						if ( gameController )
						{
							gameController.GetComponent<GameController>().WorkOnBackgroundSounds();
						}
					}
				}
			}
		}
	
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
}
