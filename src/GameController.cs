/*
 * Runs the side-scrolling play scene. Start parks every pipe pattern, inactive, in a spare pool,
 * lines up the ground pieces, and places up to three patterns. After the first press on any
 * collider starts the game, Update runs a pass every half second: it activates one pooled pattern
 * ahead of the last, returns the leftmost pattern to the pool once it is far enough behind the
 * camera, and moves the leftmost ground piece to the end of the row. The pause button sets a flag
 * that stops Update until ContinueFromPausedState clears it. When the player is hit, the score is
 * stored and, after 0.6 s, the leaderboard scene loads.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour, LevelInfo {
	
	public float m_CameraSpeed = 5.0f;
	
	public AudioClip m_buttonAudioClip;
	public AudioClip m_FallingAudioClip;
	
	public GameObject m_ratingScreenPrefab;
	public GameObject m_ratingScreenWithoutAdsPrefab;	
	
	public GameObject m_pauseScreenPrefab;
	
	public GameObject m_Backround;
	public Vector3 m_backCameraTraslationVector;
	
	public GameObject m_player;
	public float m_gravity;
		
	public float m_xStart;
	public GameObject[] m_pipePatternsLoaded;
	public GameObject[] m_bottomEndsLoaded;
	
	/// <summary>
	/// Caps how many patterns can be active at once; with 3, no fourth is placed until one is
	/// removed.
	/// </summary>
	public float m_maxLoadInAdvance = 3;
	/// <summary>
	/// Gap added to the last active pattern's x when the next is placed; last at 10 with gap 2 puts
	/// the next at 12.
	/// </summary>
	public float m_distanceBetweenPatterns = 2;
	
	/// <summary>
	/// How far behind the camera's x the leftmost pattern must be before it goes back to the pool.
	/// </summary>
	public float m_distanceToRemove = 4;
	
	/// <summary>
	/// Active patterns in left-to-right order: new ones are appended on the right, and removal
	/// takes index 0.
	/// </summary>
	private ArrayList m_pipePatterns = new ArrayList();
	/// <summary>
	/// Inactive patterns ready for placement; each object is moved between this list and
	/// m_pipePatterns, so it is in exactly one of them.
	/// </summary>
	private ArrayList m_pipePatternsNotInGame = new ArrayList();
	
	private ArrayList m_topEnds = new ArrayList();
	/// <summary>
	/// Ground pieces in left-to-right order, rotated by CheckAndReorderTopBottoms.
	/// </summary>
	private ArrayList m_bottomEnds = new ArrayList();
	
	private ArrayList m_backGroundObjs = new ArrayList();
		
	private CharacterController m_controller;
					
	private bool m_bPause = false;
	
	/// <summary>
	/// Seconds between maintenance passes in Update.
	/// </summary>
	private float m_durationToCheckForPatterns = 0.5f;
	private float m_timeToCheckForPatterns;
				
	// Use this for initialization
	void Start () {
		
		// The first pass therefore runs half a second after the game starts.
		m_timeToCheckForPatterns = m_durationToCheckForPatterns;
		
		m_controller = m_player.GetComponent<CharacterController>();
		
		// Every pattern starts hidden, so only those placed by CheckAndAddPipePatterns appear.
		for(int i=0; i < m_pipePatternsLoaded.Length; i++) {
			GameObject obj = m_pipePatternsLoaded[i];
			obj.SetActive(false);				
			m_pipePatternsNotInGame.Add(obj);
		}
		
		for(int i=0; i < m_bottomEndsLoaded.Length; i++) {
			GameObject obj = m_bottomEndsLoaded[i];
			// Tiles the pieces edge to edge from x = -1, using each piece's x scale; with scale 2
			// they sit at -1, 1 and 3.
			obj.transform.position = new Vector3(-1 + i * obj.transform.localScale.x, obj.transform.position.y, obj.transform.position.z);
			m_bottomEnds.Add(obj);
		}
		
		// Each call adds at most one pattern, so three calls fill the track up to
		// m_maxLoadInAdvance before play.
		CheckAndAddPipePatterns();
		CheckAndAddPipePatterns();
		CheckAndAddPipePatterns();
	}
	
	/// <summary>
	/// Places one pattern when fewer than m_maxLoadInAdvance are active. The first goes to m_xStart
	/// and takes pool index 0; later ones take a random pool entry and sit
	/// m_distanceBetweenPatterns right of the last active one. The pool must hold at least one
	/// pattern, because an index is read without a check.
	/// </summary>
	void CheckAndAddPipePatterns() {
		if(m_pipePatterns.Count >= m_maxLoadInAdvance) {
			return;
		}
		if(m_pipePatterns.Count == 0) {
			GameObject obj = (GameObject) m_pipePatternsNotInGame[0];
			obj.SetActive(true);
			obj.transform.position = new Vector3(m_xStart, obj.transform.position.y, obj.transform.position.z);
			m_pipePatterns.Add(obj);
			m_pipePatternsNotInGame.RemoveAt(0);
		} else {
			GameObject objLastInGame = (GameObject) m_pipePatterns[m_pipePatterns.Count-1];
			int randIndex = TGUnityUtilities.RandomNumber(0, m_pipePatternsNotInGame.Count - 1);
			GameObject objPlaceIn = (GameObject) m_pipePatternsNotInGame[randIndex];
			objPlaceIn.SetActive(true);
			objPlaceIn.transform.position = new Vector3(objLastInGame.transform.position.x + m_distanceBetweenPatterns, objPlaceIn.transform.position.y, objPlaceIn.transform.position.z);
			m_pipePatterns.Add(objPlaceIn);
			m_pipePatternsNotInGame.RemoveAt(randIndex);
		}
	}
	
	/// <summary>
	/// Returns at most the leftmost pattern per call; any other pattern already past the limit
	/// waits for later passes.
	/// </summary>
	void CheckAndRemovePipePatterns() {
		if(m_pipePatterns.Count == 0) {
			return;
		}
		GameObject obj = (GameObject) m_pipePatterns[0];
		if(obj.transform.position.x < Camera.main.transform.position.x - m_distanceToRemove) {
			obj.SetActive(false);				
			m_pipePatternsNotInGame.Add(obj);
			m_pipePatterns.RemoveAt(0);
		}
	}
		
	/// <summary>
	/// When the leftmost ground piece's renderer is off screen, it moves one x-scale past the
	/// rightmost piece, which keeps the strip contiguous. At least one piece must exist.
	/// </summary>
	void CheckAndReorderTopBottoms() {
		GameObject obj = (GameObject) m_bottomEnds[0];
		if(!obj.renderer.isVisible) {
			GameObject objEnd = (GameObject)m_bottomEnds[m_bottomEnds.Count - 1];
			obj.transform.position = new Vector3(objEnd.transform.position.x + obj.transform.localScale.x, obj.transform.position.y, obj.transform.position.z);
			m_bottomEnds.RemoveAt(0);
            m_bottomEnds.Add(obj);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// While paused, input is ignored too; only ContinueFromPausedState resumes the game.
		if(m_bPause) {
			return;
		}
		
		HandleTouchActions();
		// Before the first press, input is still handled but the track is not maintained.
		if(!m_bGameStarted) {
			return;
		}
		
		// Countdown timer: at 60 fps, frames of about 0.0167 s trigger a pass about every 31
		// frames.
		m_timeToCheckForPatterns -= Time.deltaTime;
		if(m_timeToCheckForPatterns < 0) {
			m_timeToCheckForPatterns = m_durationToCheckForPatterns;
			CheckAndAddPipePatterns();
			CheckAndRemovePipePatterns();
			CheckAndReorderTopBottoms();
		}					
	}
	
	/// <summary>
	/// Touch platforms read only the first touch and handle each phase separately. Elsewhere the
	/// left mouse button gives down and up, and cancel comes only from touch.
	/// </summary>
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
	/// Any ray hit within 1000 units starts the game and clears m_BMovingUp. A hit on a
	/// "Button"-tagged object also presses that button and plays the click sound.
	/// </summary>
	void TouchDownAt(Vector3 position) {
		Ray ray = Camera.main.ScreenPointToRay(position);
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit, 1000)) {
			m_BMovingUp = false;
			m_bGameStarted = true;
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
	/// Pauses only if the pause button under the release was already in its pressed state. Every
	/// button is then released, whatever the ray hit.
	/// </summary>
	void TouchUpAt(Vector3 position) {
		Ray ray = Camera.main.ScreenPointToRay(position);
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit, 1000)) {
			if(hit.transform.tag == "Button") {
				ButtonState buttonState = hit.transform.GetComponent<ButtonState>();
				if(buttonState.m_bPressed) {
					if(hit.transform.name == "PauseButton") {
						// Game Pause show pause screen and pause game.
						m_bPause = true;
						Instantiate(m_pauseScreenPrefab, m_pauseScreenPrefab.transform.position, m_pauseScreenPrefab.transform.rotation);
					}
				}
			} 
		}
			
		// Releasing every tagged button also clears one left pressed after a drag off its
		// collider.
		GameObject[] buttons = GameObject.FindGameObjectsWithTag("Button");				
		for(int i=0; i < buttons.Length; i++) {
			ButtonState buttonState = buttons[i].GetComponent<ButtonState>();
			if(buttonState != null) {
				buttonState.TouchUp();
			}
		}
	}
	
	/// <summary>
	/// A cancelled touch only resets button states and triggers no action.
	/// </summary>
	void TouchCanceled(Vector3 position) {
		GameObject[] buttons = GameObject.FindGameObjectsWithTag("Button");				
		for(int i=0; i < buttons.Length; i++) {
			ButtonState buttonState = buttons[i].GetComponent<ButtonState>();
			if(buttonState != null) {
				buttonState.TouchUp();
			}
		}
	}
			
	public string GetAsString() {
        return string.Empty;
    }
				
	/// <summary>
	/// Clears the pause flag so Update resumes; the help overlay calls this when it closes.
	/// </summary>
	public void ContinueFromPausedState() {
		m_bPause = false;
	}		
					
	public void WorkOnBackgroundSounds() {
	}
	
	public void OnApplicationQuit() {
		Utilities.EndSessionLog();
	}
	
	/// <summary>
	/// Makes three copies of the background prefab, starting at the camera's x, each one x-scale to
	/// the right of the previous one.
	/// </summary>
	void CreatebackGroundLayers() {
		GameObject go = (GameObject)Instantiate(m_Backround, m_Backround.transform.position, m_Backround.transform.rotation);
		go.transform.position = new Vector3(Camera.main.transform.position.x, go.transform.position.y, go.transform.position.z);
		m_backGroundObjs.Add(go);
		
		GameObject go1 = (GameObject)Instantiate(m_Backround, m_Backround.transform.position, m_Backround.transform.rotation);
		go1.transform.position = new Vector3(go.transform.position.x + go1.transform.localScale.x, go1.transform.position.y, go1.transform.position.z);
		m_backGroundObjs.Add(go1);
		
		GameObject go2 = (GameObject)Instantiate(m_Backround, m_Backround.transform.position, m_Backround.transform.rotation);
		go2.transform.position = new Vector3(go1.transform.position.x + go2.transform.localScale.x, go2.transform.position.y, go2.transform.position.z);
		m_backGroundObjs.Add(go2);
	}
	
	/// <summary>
	/// Moves the first layer at 0.7 of m_CameraSpeed per second and snaps the next two behind it,
	/// so three layers must exist whenever more than one does. A first layer that is off screen and
	/// left of the camera then moves past the last one.
	/// </summary>
	void UpdateBackGroundLayers() {
		if(m_backGroundObjs.Count > 1) {
			Vector3 vec = Vector3.zero;
			vec.x = m_CameraSpeed * 0.7f *Time.deltaTime;
			
			GameObject go = (GameObject) m_backGroundObjs[0];
			go.transform.Translate(vec);
			
			GameObject go1 = (GameObject) m_backGroundObjs[1];
			go1.transform.position = new Vector3(go.transform.position.x + go1.transform.localScale.x, go1.transform.position.y, go1.transform.position.z);
			GameObject go2 = (GameObject) m_backGroundObjs[2];
			go2.transform.position = new Vector3(go1.transform.position.x + go2.transform.localScale.x, go2.transform.position.y, go2.transform.position.z);
		} 
		
		if(m_backGroundObjs.Count > 0) {
			GameObject go = (GameObject) m_backGroundObjs[0];
			if(!go.renderer.isVisible) {
				if(go.transform.position.x < Camera.main.transform.position.x) {
					m_backGroundObjs.RemoveAt(0);						
					GameObject goEnd = (GameObject) m_backGroundObjs[m_backGroundObjs.Count - 1];
					go.transform.position = new Vector3(goEnd.transform.position.x + go.transform.localScale.x, go.transform.position.y, go.transform.position.z);
					m_backGroundObjs.Add(go);
				}
			} 
		}
	}
	
	bool m_BMovingUp = false;
	bool m_bGameOver = false;
	/// <summary>
	/// Set by the first press in TouchDownAt; Update skips maintenance until then.
	/// </summary>
	bool m_bGameStarted = false;	
	float m_Delta = 0;
	
	/// <summary>
	/// Stops the player's flight, plays the falling sound if sound is on, and marks the game over.
	/// ShowGameOver is scheduled by its name string, so renaming that method breaks the call
	/// without any compile error.
	/// </summary>
	public void TriggeredDueToPlayer(int ObjType) {
		// disable further actions
		PlayerControl player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
		player.StopFlying();
		// Play sound
		if(SoundManager.IsSoundEnabled()) {
			AudioSource.PlayClipAtPoint(m_FallingAudioClip, new Vector3(0, 0, Camera.main.transform.position.z));
		}		
		m_bGameOver = true;
		
		Invoke("ShowGameOver", 0.6f);
	}
	
	/// <summary>
	/// Stores the replay flag and the score as a string, then flushes them so the leaderboard scene
	/// can read them after the load.
	/// </summary>
	void ShowGameOver() {
		PlayerControl player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
		PreviewLabs.PlayerPrefs.SetInt("ShowReplay", 1);
		PreviewLabs.PlayerPrefs.SetString("CurrentScore", "" + player.m_score);
		PreviewLabs.PlayerPrefs.Flush();
		Application.LoadLevel("Leaderboard");
	}
}
