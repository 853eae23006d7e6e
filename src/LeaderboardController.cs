/*
 * Shows a ten-row high score table. Start loads stored scores, inserts the score handed over by
 * the play scene if it beats a row, saves, and opens the on-screen keyboard to name that row.
 * Update reveals one row every 0.1 s, pulses the new row's alpha, and writes the typed name back
 * once the keyboard reports done. Replay and Menu pick the next scene and, when an ads object
 * exists, wait for its closed callback before loading. Escape or Menu pauses and shows the rating
 * screen until ContinueFromPausedState.
 */
using UnityEngine;
using System.Collections;

public class LeaderboardController : MonoBehaviour {
	
	public AudioClip m_buttonAudioClip;
	
	public AudioClip m_gameOverSoundAudioClip;
	
	public GameObject m_ratingScreenPrefab;
				
	/// <summary>
	/// Display rows. Start and Update index the lists by these arrays' length, so the lists must
	/// hold at least as many entries.
	/// </summary>
	public TextMesh[] m_names = new TextMesh[10];
	public TextMesh[] m_scores = new TextMesh[10];
	
	
	private ArrayList m_listScores = new ArrayList();
	private ArrayList m_listNames = new ArrayList();
	private int m_enablingIndex = 0;
	/// <summary>
	/// Starts at 0, so the first row appears on the first unpaused Update.
	/// </summary>
	private float m_enablingWaitTime = 0;

	private TouchScreenKeyboard keyboard;	
	private Color m_currentRowColor;
	/// <summary>
	/// -1 means no new entry on this visit; otherwise it is the row to name and pulse.
	/// </summary>
	private int m_currentlyInsertedIndex = -1;
	private string inputText = "Player";

	private bool m_bPause = false;
	
	private TGCustomAds m_customAds;
	
	private int m_nextscreen;
	
	private static int count = 0;
	
	// Use this for initialization
	void Start () {
		GameObject adsObj = GameObject.FindGameObjectWithTag("TGCustomAds");
		// Ads are optional; without them, scene changes happen at once.
		m_customAds = adsObj == null ? null : adsObj.GetComponent<TGCustomAds>();
		if(m_customAds != null) {
			m_customAds.SetDelegate(gameObject);
		}
		
		m_currentRowColor = new Color(1, 1, 1, 1);
		
		// All rows start hidden so Update can reveal them one by one.
		for(int i=0; i < m_names.Length; i++) {
			m_names[i].renderer.enabled = false;
			m_scores[i].renderer.enabled = false;
		}
		
		// Defaults are rank numbers with score 0, so rows without stored data show as empty ranks.
		for(int i=0; i < 10; i++) {
			m_listNames.Add("" + (i + 1));
			m_listScores.Add(0);
		}
		
		LoadScoresFromPrefs();
		
		int currentScore = 0;
		if(PreviewLabs.PlayerPrefs.GetString("CurrentScore") != null) {
			if(SoundManager.IsSoundEnabled()) {
				AudioSource.PlayClipAtPoint(m_gameOverSoundAudioClip, new Vector3(0, 0, Camera.main.transform.position.z));
			}
			currentScore = System.Convert.ToInt32(PreviewLabs.PlayerPrefs.GetString("CurrentScore"));
			// Strict comparison ranks a tie below the existing score. With 50, 40, 30… and 45, the
			// loop stops at i = 1 and the list grows to 11 entries; only the first ten are saved.
			if(currentScore > 0) {
				for(int i=0; i < m_listScores.Count; i++) {
					if(currentScore > (int)m_listScores[i]) {
						m_listNames.Insert(i, "" + (i + 1));
						m_listScores.Insert(i, currentScore);
						m_currentlyInsertedIndex = i;
						keyboard = TouchScreenKeyboard.Open(inputText);
						break;
					}
				}
				// The score is zeroed so coming back to this screen without playing inserts
				// nothing.
				PreviewLabs.PlayerPrefs.SetString("CurrentScore", "" + 0);
				SaveScoresIntoPrefs();
				// Reloading resets each name to its rank number and reads the scores back.
				LoadScoresFromPrefs();
			}
		}
		
		for(int i=0; i < m_names.Length; i++) {
			m_names[i].text = (string)m_listNames[i];
			m_scores[i].text = "" + m_listScores[i];
		}
		
		ShowHideButtons();
	}
	
	/// <summary>
	/// Clears the delegate so ad callbacks stop reaching this object.
	/// </summary>
	void OnDisable() {
		if(m_customAds != null) {
			m_customAds.SetDelegate(null);
		}
	}
	
	public void ShowHideButtons() {
		GameObject replayButton = GameObject.Find("ReplayButton");
		if(replayButton) {
			replayButton.SetActive(PreviewLabs.PlayerPrefs.GetInt("ShowReplay") == 1);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(m_bPause) {
			return;
		}
		
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
	    {
			m_bPause = true;
			EnableScoreLines(false);
			Instantiate(m_ratingScreenPrefab, m_ratingScreenPrefab.transform.position, m_ratingScreenPrefab.transform.rotation);
			return;
	    }
		
		HandleTouchActions();
		
		// Reveals one row per 0.1 s until all ten show.
		if(m_enablingIndex < m_names.Length) {
			m_enablingWaitTime -= Time.deltaTime;
			if(m_enablingWaitTime < 0) {
				m_names[m_enablingIndex].renderer.enabled = true;
				m_scores[m_enablingIndex].renderer.enabled = true;
				m_enablingIndex++;
				m_enablingWaitTime = 0.1f;
			}
		}
		
		if(m_currentlyInsertedIndex >= 0) {
			if(keyboard != null) {
				inputText = keyboard.text;
				// On done, the typed name replaces the rank label and is saved; clearing keyboard
				// stops further reads.
				if(keyboard.done) {
					m_listNames[m_currentlyInsertedIndex] = inputText;
					SaveScoresIntoPrefs();
					for(int i=0; i < m_names.Length; i++) {
						m_names[i].text = (string)m_listNames[i];
						m_scores[i].text = "" + m_listScores[i];
					}
					keyboard = null;
				}
			}
			
			// Alpha rises 0.01 per frame and wraps to 0 after passing 1. The start value of 1
			// wraps on the first frame, and a cycle takes about 100 frames.
			m_currentRowColor.a += 0.01f;
			if(m_currentRowColor.a > 1) {
				m_currentRowColor.a = 0;
			}
			m_names[m_currentlyInsertedIndex].renderer.material.color = m_currentRowColor;
			m_scores[m_currentlyInsertedIndex].renderer.material.color = m_currentRowColor;
		}
	}
	
	/// <summary>
	/// Copies the displayed rows back into the lists, parsing score text as integers, then saves.
	/// </summary>
	void SaveScoresChangesFromUI() {
		for(int i=0; i < 10; i++) {
			m_listNames[i] = m_names[i].text;
			m_listScores[i] = System.Convert.ToInt32(m_scores[i].text);
		}
		SaveScoresIntoPrefs();
	}
	
	void LoadScoresFromPrefs() {
		for(int i=0; i < 10; i++) {
			// Only rows whose name key reads non-null are overwritten, and then only with the rank
			// number and the stored score.
			if(PreviewLabs.PlayerPrefs.GetString("TGHighScore" + i + "Name") != null) {
				m_listNames[i] = "" + (i + 1);
				m_listScores[i] = PreviewLabs.PlayerPrefs.GetInt("TGHighScore" + i + "Score");
			}
		}
	}
	
	/// <summary>
	/// Writes keys for indices 0–9; any entries past the tenth are dropped.
	/// </summary>
	void SaveScoresIntoPrefs() {
		for(int i=0; i < 10; i++) {
			PreviewLabs.PlayerPrefs.SetString("TGHighScore" + i + "Name", (string)m_listNames[i]);
			PreviewLabs.PlayerPrefs.SetInt("TGHighScore" + i + "Score", (int)m_listScores[i]);
		}
		PreviewLabs.PlayerPrefs.Flush();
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
		if(Physics.Raycast(ray, out hit, 1000)) {
			if(hit.transform.tag == "Button") {
				// play button sounds.
				if(SoundManager.IsSoundEnabled()) {
					AudioSource.PlayClipAtPoint(m_buttonAudioClip, new Vector3(0, 0, Camera.main.transform.position.z));		
				}
				ButtonState buttonState = hit.transform.GetComponent<ButtonState>();
				buttonState.TouchDown();
			}
		}
	}
	
	void TouchUpAt(Vector3 position) {
		Ray ray = Camera.main.ScreenPointToRay(position);
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit, 1000)) {
			if(hit.transform.tag == "Button") {
				ButtonState buttonState = hit.transform.GetComponent<ButtonState>();
				if(buttonState.m_bPressed) {
					if(hit.transform.name == "ReplayButton" || hit.transform.name == "MenuButton") {
						// Value 2 leads to the GamePlay scene and 1 to the Menu; with ads present the
						// move waits for the ad-closed callback, otherwise it happens at once.
						m_nextscreen = hit.transform.name == "MenuButton" ? 1 : 2;
						if(m_customAds != null) {
							m_customAds.ShowInterstitial();
						} else {
							MoveToNextScreen();
						}
					} else if(hit.transform.name == "ShareButton") {
						// Shares row 0's stored score, the current best.
						Utilities.Share("Scored:" + PreviewLabs.PlayerPrefs.GetInt("TGHighScore" + 0 + "Score") + " in Flap Floppy Bird : https://play.google.com/store/apps/details?id=sollarix.flapfloppybird");
					}
				}
			}
		}
		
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
	
	/// <summary>
	/// Called when the rating screen closes; it shows the rows again.
	/// </summary>
	public void ContinueFromPausedState() {
		m_bPause = false;
		EnableScoreLines(true);
	}
	
	void EnableScoreLines(bool bEnable) {
		for(int i=0; i < m_names.Length; i++) {
			m_names[i].renderer.enabled = bEnable;
			m_scores[i].renderer.enabled = bEnable;
		}
	}
	
	public void OnApplicationQuit() {
		Utilities.EndSessionLog();
	}
	
	/// <summary>
	/// Any value other than 1 or 2 loads nothing.
	/// </summary>
	void MoveToNextScreen() {
		if(m_nextscreen == 1) {
			Application.LoadLevel("Menu");
		} else if(m_nextscreen == 2) {
			Application.LoadLevel("GamePlay");
		}
	}
	
	public void OnCustomFullScreenAdsAvailableFromTGCustomAds() {
	}
	
	/// <summary>
	/// Pausing while the ad runs stops Update from handling input.
	/// </summary>
	public void OnCustomCustomFullScreenAdsStartedFromTGCustomAds() {
		m_bPause = true;
	}
	
	/// <summary>
	/// Resumes and loads the scene chosen in TouchUpAt.
	/// </summary>
	public void OnCustomCustomFullScreenAdsClosedFromTGCustomAds() {
		m_bPause = false;
		MoveToNextScreen();
	}
}
