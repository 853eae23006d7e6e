/*
 * Runs the rating overlay that the menu and the leaderboard keep as a prefab. Each frame it closes
 * on Escape. Otherwise it turns the first touch on touch platforms, or the left mouse button
 * elsewhere, into presses and releases of ButtonState objects hit by a ray from the main camera. A
 * release on a pressed CloseButton resumes the controllers and destroys the overlay. A release on
 * a pressed RateButton opens the rating page and leaves the overlay up.
 */
using UnityEngine;

/// <summary>
/// Overlay rating screen; it leaves by Escape or CloseButton, and in both cases resumes whichever
/// MenuController or LeaderboardController it finds. RateButton opens the rating page.
/// </summary>
public class RatingScreenController : MonoBehaviour {
	
	public AudioClip m_buttonAudioClip;
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape))
	    {
			Resume();
			// Destroyed at once here, but with a 0.1 second delay on CloseButton.
			DestroyObject(gameObject);
	    } else {
			HandleTouchActions();
		}
	}
	
	/// <summary>
	/// Either tag may be missing, as the menu level has no LeaderboardController; each one found is
	/// resumed.
	/// </summary>
	void Resume() {
		GameObject go = GameObject.FindGameObjectWithTag("MenuController");
		if(go) {
			go.GetComponent<MenuController>().ContinueFromPausedState();
		}
		
		GameObject go1 = GameObject.FindGameObjectWithTag("LeaderboardController");
		if(go1) {
			go1.GetComponent<LeaderboardController>().ContinueFromPausedState();
		}
	}
					
	void HandleTouchActions() {
		
		if(Application.platform == RuntimePlatform.Android || 
		   Application.platform == RuntimePlatform.IPhonePlayer ||
			Application.platform == RuntimePlatform.WP8Player) {
			// Code for OnMouseDown on touch devices.
		    if (Input.touchCount > 0)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Began)
				{
					TouchDownAt(Input.GetTouch(0).position);
				}
			}
			// Code for OnMouseUp on touch devices.
			if (Input.touchCount > 0)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					TouchUpAt(Input.GetTouch(0).position);		
				}
			}
			if (Input.touchCount > 0)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Canceled)
				{
					TouchCanceled(Input.GetTouch(0).position);		
				}
			}
		} else {
			if(Input.GetMouseButtonDown(0)) {
				TouchDownAt(Input.mousePosition);
			} 
			if(Input.GetMouseButtonUp(0)) {
				TouchUpAt(Input.mousePosition);
			}
		}		
	}
	
	void TouchDownAt(Vector3 position) {
		Ray ray = Camera.main.ScreenPointToRay(position);
		RaycastHit hit;
		// Only objects within 1000 units are hit, and the click sounds only when a Button was hit.
		if(Physics.Raycast(ray, out hit, 1000)) {
			if(hit.transform.tag == "Button") {
				ButtonState buttonState = hit.transform.GetComponent<ButtonState>();
				buttonState.TouchDown();
				// play button sounds.
				if(SoundManager.IsSoundEnabled()) {
					AudioSource.PlayClipAtPoint(m_buttonAudioClip, new Vector3(0, 0, Camera.main.transform.position.z));		
				}				
			} 			
		}		
	}
	
	void TouchUpAt(Vector3 position) {
		Ray ray = Camera.main.ScreenPointToRay(position);
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit, 1000)) {
			if(hit.transform.tag == "Button") {
				ButtonState buttonState = hit.transform.GetComponent<ButtonState>();
				// A release acts only if the button under it reports m_bPressed.
				if(buttonState.m_bPressed) {
					if(hit.transform.name == "CloseButton") {
						Resume();
						DestroyObject(gameObject, 0.1f);
						// The return skips the reset of all buttons below.
						return;
					} else if(hit.transform.name == "RateButton") {
						Utilities.GotoRating();
					}
				}
			} 
		}
			
		// Every other release, hit or miss, resets each Button-tagged object, including those of
		// the scene under the overlay, so none stays pressed.
		GameObject[] buttons = GameObject.FindGameObjectsWithTag("Button");				
		for(int i=0; i < buttons.Length; i++) {
			ButtonState buttonState = buttons[i].GetComponent<ButtonState>();
			if(buttonState != null) {
				buttonState.TouchUp();
			}
		}
	}
	
	void TouchCanceled(Vector3 position) {
		GameObject[] buttons = GameObject.FindGameObjectsWithTag("Button");				
		for(int i=0; i < buttons.Length; i++) {
			ButtonState buttonState = buttons[i].GetComponent<ButtonState>();
			if(buttonState != null) {
				buttonState.TouchUp();
			}
		}
	}
}
