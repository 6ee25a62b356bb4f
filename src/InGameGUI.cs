/*
 * Draws the in-level HUD and the end-of-level windows with immediate-mode GUI, laid out in a fixed
 * 1280x800 space that OnGUI scales to the real screen. It reads time, completion, crash and camera
 * state from the GameManager on the same object, and writes the unlocked level, best times and
 * steering settings to PlayerPrefs. Restart and next-level loads are deferred: OnGUI sets loading
 * and levelToLoad and draws the loading box, then Update performs the load once. Settings changes
 * are sent by message to the main camera and the object tagged SteeringWheel.
 */
using UnityEngine;

public class InGameGUI : MonoBehaviour {
	public GUISkin quitToMenuSkin;
	public GUISkin levelWindowSkin;
	public GUISkin restartSkin;
	public GUISkin nextLevelSkin;
	public GUISkin timeLeftSkin;
	public GUISkin timeElapsedSkin;
	public GUISkin skinLoadingWindow;
	public GUISkin levelBestTimeSkin;
	public GUISkin settingsSkin;
	public GUISkin changeCameraSkin;
	public GUISkin leadBolt2;	
	
	/// <summary>
	/// Set by the restart and next-level buttons; once true, further presses are ignored.
	/// </summary>
	private bool loading;
	/// <summary>
	/// Counts load calls made by Update; the load runs only while it is 0, so it happens once even
	/// though Update keeps running until the scene changes.
	/// </summary>
	private float loadingTime;
	private int levelToLoad;
	/// <summary>
	/// Per-scene latches so the unlock and best time are written once, not on each OnGUI call.
	/// </summary>
	private bool levelSaved;
	private bool timeSaved;
	private int levelBestTime;
	
	private bool settingsActive;
	/// <summary>
	/// Time.time before which the settings button cannot toggle again; each toggle sets it 0.25 s
	/// ahead.
	/// </summary>
	private float nextSettingsTime;
	/// <summary>
	/// Slider value 1–200, kept as an int preference; Start replaces the constructor's 0.01, and
	/// prevSteeringSensitivity holds the last saved value so a change can be detected.
	/// </summary>
	private float steeringSensitivity;
	private float prevSteeringSensitivity;
	private float steeringPosX;
	private float steeringPosY;
	private int prevSteeringPosX;
	private int prevSteeringPosY;
	
	private bool rewardsDisplayed;
	private float levelDisplayTime;
	private bool leadBoardSubmitted;
	private bool appnextPopup;
	private bool appnextCount;
	
	/// <summary>
	/// Per-scene latches: the crash and time-up branches change LevelManager.numTries only while
	/// both are false, so it moves once per scene.
	/// </summary>
	private bool heyzapPopup;
	private bool heyzapCount;
	
	/// <summary>
	/// Unlocked-level value read once in Start; it bounds which scenes offer the Skip button.
	/// </summary>
	private int iLastLevel;
	
	private string leadBoltOutLink;
	
	/// <summary>
	/// Design resolution in which every GUI rect below is written.
	/// </summary>
	float nativeWidth;
    float nativeHeight;
	
	public InGameGUI() {
		steeringSensitivity = 0.01f;
		prevSteeringSensitivity = 0.01f;
		
		nativeWidth = 1280f; 
        nativeHeight = 800f;
	}
	
	public virtual void Start () {
		LevelManager.levelsPlayed++;
		
		iLastLevel = PlayerPrefs.GetInt ("lastlevel", 4);
		
		leadBoltOutLink = "http://jmplead.com/applnk/YOUR_APP_ID?dev_id=" + SystemInfo.deviceUniqueIdentifier;		
		
		loading = false;
		loadingTime = 0;
		
		settingsActive = false;
		nextSettingsTime = 0;
		
		levelSaved = false;
		timeSaved = false;
		
		rewardsDisplayed = false;
		
		leadBoardSubmitted = false;
		
		appnextPopup = false;
		appnextCount = false;
		
		heyzapPopup = false;
		heyzapCount = false;
		
		// The key is the scene index minus 2, e.g. scene 5 reads levelbesttime3; the 999 default
		// lets any first finish under 999 seconds count as a new best.
		levelBestTime = PlayerPrefs.GetInt ("levelbesttime" + (Application.loadedLevel - 2).ToString(), 999);
		
		steeringSensitivity = PlayerPrefs.GetInt("steeringSensitivity", 100);
		prevSteeringSensitivity = steeringSensitivity;
		
		steeringPosX = PlayerPrefs.GetInt("steeringPosX", 30);
		steeringPosY = PlayerPrefs.GetInt("steeringPosY", 30);
		
		// The Level banner shows for the first 3 seconds of the scene.
		levelDisplayTime = Time.time + 3;
	}
	
	public virtual void Awake () {
		LevelManager.showLeadBoltBannerAd();
	}
	
	public virtual void OnApplicationPause (bool pauseStatus) {
		LevelManager.showLeadBoltAudioAd();
	}
	
	public virtual void showAutoAd () {
	}
	
	public virtual void Update () {		
		// Runs on the frame after a button set loading, so OnGUI has already drawn the loading box
		// before the load is requested.
		if(loading && loadingTime == 0) {
			Application.LoadLevel(levelToLoad);
			loadingTime += 1;
			return;
		}
	}
		
	public virtual void displayPocketChangeReward () {
	}
	
	public virtual void OnGUI () {
        // Screen size over 1280x800, e.g. 640x400 gives 0.5 on both axes; the matrix scales every
        // rect drawn below, stretching the layout on other aspect ratios.
        float resizeRatioWidth = Screen.width / nativeWidth ;
        float resizeRatioHeight = Screen.height / nativeHeight;
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(resizeRatioWidth, resizeRatioHeight, 1));
		
		int timeLeft = GetComponent<GameManager>().getTimeLeft ();
		string strTimeLeft = timeLeft.ToString ();
		int levelTime = GetComponent<GameManager>().getLevelTime ();
		// One less than the plain difference: a level time of 60 with 45 left gives 14.
		int timeElapsed = levelTime - timeLeft - 1;
		
		bool isFreeDriving = GetComponent<GameManager>().isFreeDriving();
				
		// The free-driving scene gets no banner. The dark copy is drawn 3 units right, first, as a
		// shadow under the red label; the number is the scene index minus 3.
		if(levelDisplayTime > Time.time && Application.loadedLevelName != "FreeDriving") {
			int levelMenuInt = Application.loadedLevel - 3;
			GUI.skin = timeLeftSkin;
			GUI.color = new Color(0.2f, 0.2f, 0.2f);
			GUI.Label (new Rect(nativeWidth / 2 - 122, nativeHeight / 2 - 40,250,80), "Level: " + levelMenuInt.ToString());
			GUI.color = new Color (1, 0.2f, 0.2f);
			GUI.Label (new Rect(nativeWidth / 2 - 125, nativeHeight / 2 - 40,250,80), "Level: " + levelMenuInt.ToString());
		}
		
		if(!isFreeDriving) {
			GUI.skin = timeLeftSkin;
			GUI.color = new Color (0.2f, 0.2f, 0.2f);
			GUI.Label (new Rect(nativeWidth / 2 - 41, 10, 90, 80), strTimeLeft);
			GUI.color = new Color (0.2f, 0.2f, 1);
			GUI.Label (new Rect(nativeWidth / 2 - 45, 10, 90, 80), strTimeLeft);
			
			GUI.skin = timeElapsedSkin;
			GUI.color = new Color(1, 0, 0);
			GUI.Label (new Rect(nativeWidth / 2 + 48, 25, 70, 80), timeElapsed.ToString());
			GUI.color = new Color (1, 1, 1);
		}
		
		// Completion is checked before crash and time-out, so a finished level shows only this
		// window.
		if(GetComponent<GameManager>().isLevelCompleted()) {
			int nextLevelInt = Application.loadedLevel + 1;
			int iUnLockedLevel = PlayerPrefs.GetInt("lastlevel", 3);
			// lastlevel stores the next scene index and only grows; replaying an earlier level
			// leaves it unchanged.
			if(nextLevelInt > iUnLockedLevel && !levelSaved) {
				PlayerPrefs.SetInt ("lastlevel", nextLevelInt);
				PlayerPrefs.Save();
				levelSaved = true;
			}
			
			GUI.skin = levelWindowSkin;
			GUI.Box (new Rect(nativeWidth / 2 - 175, nativeHeight / 2 - 100,350,250), "Level Completed!");
			
			// Strictly less, so a tie keeps the old best; the comparison keeps using the value
			// read in Start while timeSaved stops repeated writes.
			if(timeElapsed < levelBestTime) {
				GUI.skin = levelBestTimeSkin;
				GUI.Box (new Rect(nativeWidth / 2 - 100, nativeHeight / 2 - 70, 200, 36), string.Empty);
				GUI.color = new Color (1, 1, 0);
				GUI.Label (new Rect(nativeWidth / 2 - 140, nativeHeight / 2 - 40, 300,200), "New Level Best Time: " + timeElapsed);
				GUI.color = new Color (1, 1, 1);
				
				if(!timeSaved) {
					PlayerPrefs.SetInt("levelbesttime" + (Application.loadedLevel - 2).ToString(), timeElapsed);
					PlayerPrefs.Save();
					timeSaved = true;
				}
			} else {
				GUI.Label (new Rect(nativeWidth / 2 - 110, nativeHeight / 2 - 40, 300,200), "Level Best Time: " + levelBestTime);
			}
			
			// A finished level clears the failure count that drives the interstitial ad.
			LevelManager.numTries = 0;
			
			GUI.skin = quitToMenuSkin;
			// Quit loads the menu at once, unlike restart and next level, which go through the
			// deferred load.
			if(GUI.Button (new Rect(nativeWidth / 2 - 130,nativeHeight/2, 80 ,80), string.Empty)) {
				Application.LoadLevel("LevelMenu");
			}
			
			GUI.skin = restartSkin;
			if(GUI.Button (new Rect(nativeWidth / 2 - 40,nativeHeight/2, 80 ,80), string.Empty)) {
				if(!loading) {
					loading = true;
					levelToLoad = Application.loadedLevel;
					loadingTime = 0;
				}
			}
			
			// Offered only when another scene follows this one in the build.
			if(Application.loadedLevel < Application.levelCount - 1) {
				GUI.skin = nextLevelSkin;
				if(GUI.Button (new Rect(nativeWidth / 2 + 50,nativeHeight/2, 80 ,80), string.Empty)) {
					if(!loading) {
						
						loading = true;
						levelToLoad = Application.loadedLevel + 1;
						loadingTime = 0;
					}
				}
			}
		}
		else if(GetComponent<GameManager>().isCrashed()) {
			// Failures raise numTries up to 3, and the next failure shows an interstitial ad and
			// resets it; with no completed level in between, the ad comes on every fourth failure.
			if(LevelManager.numTries >= 3 && !heyzapPopup && !heyzapCount) {
				HZInterstitialAd.show("default");
				heyzapPopup = true;
				LevelManager.numTries = 0;
			}
			else if(LevelManager.numTries < 3 && !heyzapPopup && !heyzapCount) {
				LevelManager.numTries++;
				heyzapCount = true;
			}
			
			GUI.skin = levelWindowSkin;
			GUI.Box (new Rect(nativeWidth / 2 - 160, nativeHeight / 2 - 100,320,250), "Crashed!");
			
			GUI.skin = quitToMenuSkin;
			if(GUI.Button (new Rect(nativeWidth / 2 - 130,nativeHeight/2, 80 ,80), string.Empty)) {
				Application.LoadLevel("LevelMenu");
			}
			
			GUI.skin = restartSkin;
			if(GUI.Button (new Rect(nativeWidth / 2 - 40,nativeHeight/2, 80 ,80), string.Empty)) {
				if(!loading) {
					loading = true;
					levelToLoad = Application.loadedLevel;
					loadingTime = 0;
				}
			}
			
			// Skip appears for scenes below iLastLevel + 2 that are not the last, e.g. up to scene
			// 5 when iLastLevel is 4, and loads the next scene directly.
			if(Application.loadedLevel < iLastLevel + 2 && Application.loadedLevel < Application.levelCount - 1) {
				GUI.skin = levelWindowSkin;
				if(GUI.Button (new Rect(nativeWidth / 2 + 50, nativeHeight / 2, 80, 80), "Skip")) {
					Application.LoadLevel(Application.loadedLevel + 1);
				}
			}
		}
		else if(GetComponent<GameManager>().getTimeLeft() <= 0) {
			if(LevelManager.numTries >= 3 && !heyzapPopup && !heyzapCount) {
				HZInterstitialAd.show("default");
				heyzapPopup = true;
				LevelManager.numTries = 0;
			}
			else if(LevelManager.numTries < 3 && !heyzapPopup && !heyzapCount) {
				LevelManager.numTries++;
				heyzapCount = true;
			}
			
			GUI.skin = levelWindowSkin;
			GUI.Box (new Rect(nativeWidth / 2 - 160, nativeHeight / 2 - 100,320,250), "Time is up!");
			
			GUI.skin = quitToMenuSkin;
			if(GUI.Button (new Rect(nativeWidth / 2 - 130,nativeHeight/2, 80 ,80), string.Empty)) {
				Application.LoadLevel("LevelMenu");
			}
			
			GUI.skin = restartSkin;
			if(GUI.Button (new Rect(nativeWidth / 2 - 40,nativeHeight/2, 80 ,80), string.Empty)) {
				if(!loading) {
					loading = true;
					levelToLoad = Application.loadedLevel;
					loadingTime = 0;
				}
			}
			
			if(Application.loadedLevel < iLastLevel + 2 && Application.loadedLevel < Application.levelCount - 1) {
				GUI.skin = levelWindowSkin;
				if(GUI.Button (new Rect(nativeWidth / 2 + 50, nativeHeight / 2, 80, 80), "Skip")) {
					Application.LoadLevel(Application.loadedLevel + 1);
				}
			}
		}
		
		float resMultiplier = 1.0f;
		if(nativeWidth <= 480) {
			resMultiplier = 0.6f;
		} else if(nativeWidth <= 600) {
			resMultiplier = 0.8f;
		}
		
		GUI.skin = quitToMenuSkin;
		GUI.color = new Color(1,1,1,0.6f);
		if(GUI.Button (new Rect(10, 10, 50 * resMultiplier, 50 * resMultiplier), string.Empty)) {
			Application.LoadLevel("LevelMenu");
		}
		
		if(Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel("LevelMenu");
		}
		
		GUI.skin = changeCameraSkin;
		GUI.color = new Color(1,1,1,1);
		// Cycles the camera type 0 → 1 → 0.
		if(GUI.Button (new Rect(nativeWidth - 140 * resMultiplier, 10, 60 * resMultiplier, 60 * resMultiplier), string.Empty)) {
			int camType = GetComponent<GameManager>().getCamType();
			camType++;
			if(camType > 1) {
				camType = 0;
			}
			GetComponent<GameManager>().setCamType(camType);
		}
		
		GUI.skin = settingsSkin;
		GUI.color = new Color(1,1,1,0.6f);
		if(GUI.Button (new Rect(70 * resMultiplier, 5, 64 * resMultiplier, 64 * resMultiplier), string.Empty)) {
			// The toggle goes to GameManager, the main camera and the SteeringWheel-tagged object;
			// DontRequireReceiver tolerates a missing handler, but the tagged object must exist.
			if(nextSettingsTime < Time.time) {
				settingsActive = !settingsActive;
			
				GetComponent<GameManager>().setSettingsActive(settingsActive);
			
				Camera.main.SendMessage("setSettingsActive", settingsActive, SendMessageOptions.DontRequireReceiver);
				GameObject.FindGameObjectWithTag("SteeringWheel").SendMessage ("setSettingsActive", settingsActive, SendMessageOptions.DontRequireReceiver);
				
				nextSettingsTime = Time.time + 0.25f;
			}
		}
		
		if(settingsActive) {
			GUI.color = new Color(1,1,1,0.8f);
			GUI.Box (new Rect(nativeWidth / 2 - 175, 30, 350 , 270), "Settings");
			
			// Shown as half the slider value, at least 1: 100 shows 50, and 1 shows 1 rather than
			// 0.
			int displaySteeringSensitivity = (int)(steeringSensitivity / 2);
			if(displaySteeringSensitivity == 0) {
				displaySteeringSensitivity = 1;
			}
			GUI.Label (new Rect(nativeWidth / 2 - 125, 100, 200, 50), "Steering sensitivity(" + displaySteeringSensitivity + "):");
			
			Rect steeringRect = new Rect(nativeWidth / 2 - 125, 120, 250, 30);
			
			steeringSensitivity = GUI.HorizontalSlider(steeringRect, steeringSensitivity, 1.0f, 200.0f);
			
			// Saves the truncated value and asks the wheel to reread it on every change, including
			// mid-drag.
			if(prevSteeringSensitivity != steeringSensitivity) {
				PlayerPrefs.SetInt("steeringSensitivity", (int)steeringSensitivity);
				PlayerPrefs.Save();
				prevSteeringSensitivity = steeringSensitivity;
				
				GameObject.FindGameObjectWithTag ("SteeringWheel").SendMessage ("updateSteeringSensitivity", SendMessageOptions.DontRequireReceiver);
			}
			
			GUI.skin = null;
			GUI.color = new Color(1,1,1,1);
			if(GUI.Button(new Rect(nativeWidth / 2 - 105, 250, 100, 50), "Reset")) {
				// Restores the same defaults Start reads when no preference exists: sensitivity
				// 100 and wheel position 30, 30.
				steeringSensitivity = 100;
				PlayerPrefs.SetInt("steeringSensitivity", (int)steeringSensitivity);
				PlayerPrefs.Save();
				prevSteeringSensitivity = steeringSensitivity;
				
				GameObject.FindGameObjectWithTag ("SteeringWheel").SendMessage ("updateSteeringSensitivity", SendMessageOptions.DontRequireReceiver);
				
				steeringPosX = 30;
				steeringPosY = 30;
				
				PlayerPrefs.SetInt("steeringPosX", (int)steeringPosX);
				PlayerPrefs.Save();
				prevSteeringPosX = (int)steeringPosX;
				
				PlayerPrefs.SetInt("steeringPosY", (int)steeringPosY);
				PlayerPrefs.Save();
				prevSteeringPosY = (int)steeringPosY;
				
				GameObject.FindGameObjectWithTag ("SteeringWheel").SendMessage ("updateSteeringPos", SendMessageOptions.DontRequireReceiver);
			}
			
			if(GUI.Button(new Rect(nativeWidth / 2 + 5, 250, 100, 50), "Close")) {
				settingsActive = false;
				
				GetComponent<GameManager>().setSettingsActive(settingsActive);
				
				Camera.main.SendMessage("setSettingsActive", settingsActive, SendMessageOptions.DontRequireReceiver);
				GameObject.FindGameObjectWithTag("SteeringWheel").SendMessage ("setSettingsActive", settingsActive, SendMessageOptions.DontRequireReceiver);
			}
		}
		
		// Drawn last so it sits over any window drawn above while the deferred load is pending.
		if(loading) {
			GUI.skin = skinLoadingWindow;
			GUI.color = new Color(1,1,1,1);
			GUI.Box(new Rect(nativeWidth / 2 - 150, nativeHeight / 2, 300, 100), "Loading...");
		}
	}
}
