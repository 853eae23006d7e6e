/*
 * A help overlay that ends on Escape, or on release over a CloseButton already in its pressed
 * state. Either way it resumes any GameController or MenuController found by tag, then destroys
 * itself. Other input follows the same press and release button handling as the other screens: a
 * press plays a click, and every button is released on touch up or cancel.
 */
using UnityEngine;

public class HelpScreenController : MonoBehaviour {
	
	public AudioClip m_buttonAudioClip;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Escape is checked first, so in that frame touch input is skipped and the overlay is
		// destroyed at once.
		if (Input.GetKeyDown(KeyCode.Escape))
	    {
			GameObject go = GameObject.FindGameObjectWithTag("GameController");
			// Either controller may be missing, depending on the scene, so each lookup is checked
			// before use.
			if(go) {
				go.GetComponent<GameController>().ContinueFromPausedState();
			}
			
			GameObject go1 = GameObject.FindGameObjectWithTag("MenuController");
			if(go1) {
				go1.GetComponent<MenuController>().ContinueFromPausedState();
			}						
			DestroyObject(gameObject);
	    } else {
			HandleTouchActions();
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
	
	/// <summary>
	/// A hit on a "Button"-tagged object within 1000 units presses it and plays the click if sound
	/// is on; other hits do nothing.
	/// </summary>
	void TouchDownAt(Vector3 position) {
		Ray ray = Camera.main.ScreenPointToRay(position);
		RaycastHit hit;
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
	
	/// <summary>
	/// Acts only if the hit button is already in its pressed state, so a press that began elsewhere
	/// does not close the overlay.
	/// </summary>
	void TouchUpAt(Vector3 position) {
		Ray ray = Camera.main.ScreenPointToRay(position);
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit, 1000)) {
			if(hit.transform.tag == "Button") {
				ButtonState buttonState = hit.transform.GetComponent<ButtonState>();
				if(buttonState.m_bPressed) {
					if(hit.transform.name == "CloseButton") {
						// Come back to the menu.
						GameObject go = GameObject.FindGameObjectWithTag("GameController");
						if(go) {
							go.GetComponent<GameController>().ContinueFromPausedState();
						}
						
						GameObject go1 = GameObject.FindGameObjectWithTag("MenuController");
						if(go1) {
							go1.GetComponent<MenuController>().ContinueFromPausedState();
						}		
						// Destruction waits 0.1 s, and the return skips the release loop below for
						// this release.
						DestroyObject(gameObject, 0.1f);
						return;
					}
				}
			} 
		}
			
		// Releases every tagged button, including any left pressed after a drag.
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
