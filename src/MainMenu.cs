/*
 * Draws the main menu in a 1280x800 design space scaled to the screen. Start Game loads the
 * "VehicleSelect" scene with the same pattern as LevelMenu: OnGUI records the target and Update
 * loads it. Other buttons open store pages. Awake requests the interstitial and re-engagement ads,
 * and pausing or quitting requests the audio ad.
 */
using System;
using UnityEngine;

[Serializable]
public class MainMenu : MonoBehaviour
{
	public GUISkin mainMenuSkin;

	public GUISkin skinLoadingWindow;

	public GUISkin heyzapSkin;

	public GUISkin pocketChangeSkin;

	public GUISkin leadBolt1;

	private bool loading;

	private float loadingTime;

	private string levelToLoad;

	private float quitTimer;

	private float nativeWidth;

	private float nativeHeight;

	public MainMenu()
	{
		nativeWidth = 1280f;
		nativeHeight = 800f;
	}

	public virtual void Start()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		loading = false;
		loadingTime = 0f;
		quitTimer = 0f;
	}

	/// <summary>
	/// Awake runs before Start and the first OnGUI, so both requests go out as soon as the menu
	/// object loads. LevelManager's counter limits the interstitial to one until it is reset.
	/// </summary>
	public virtual void Awake()
	{
		LevelManager.showLeadBoltInterstitialAd();
		LevelManager.showLeadBoltEngagement();
	}

	public virtual void OnApplicationQuit()
	{
		LevelManager.showLeadBoltAudioAd();
	}

	public virtual void OnApplicationPause(bool pauseStatus)
	{
		LevelManager.showLeadBoltAudioAd();
	}

	public virtual void Update()
	{
		// LoadLevel takes the scene name here, and raising loadingTime keeps it from running
		// twice.
		if (loading && loadingTime == 0f)
		{
			Application.LoadLevel(levelToLoad);
			loadingTime += 1f;
		}
	}

	public virtual void OnGUI()
	{
		GUI.skin = mainMenuSkin;
		float scaleX = Screen.width / nativeWidth;
		float scaleY = Screen.height / nativeHeight;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(scaleX, scaleY, 1f));
		GUI.Box(new Rect(0f, 0f, nativeWidth, nativeHeight), string.Empty);
		// Tests the raw pixel height rather than scaled coordinates, so the title is hidden on
		// screens under 320 pixels tall.
		if (Screen.height >= 320)
		{
			GUI.color = new Color(0.2f, 0.2f, 0.2f);
			GUI.Label(new Rect(nativeWidth / 2f - 171f, 30f, 350f, 60f), "BUS PARKING 3D");
			GUI.color = new Color(1f, 1f, 1f);
			GUI.Label(new Rect(nativeWidth / 2f - 175f, 30f, 350f, 60f), "BUS PARKING 3D");
		}
		if (GUI.Button(new Rect(nativeWidth / 2f - 120f, nativeHeight / 2f - 80f, 240f, 65f), "Start Game") && !loading)
		{
			loading = true;
			levelToLoad = "VehicleSelect";
			loadingTime = 0f;
		}
		if (GUI.Button(new Rect(nativeWidth / 2f - 120f, nativeHeight / 2f - 20f, 240f, 65f), "Rate") && !loading)
		{
			Application.OpenURL("market://details?id=com.bralevio.busparking3d");
		}
		// Unlike Start Game and Rate, this button and the banner below do not check loading.
		if (GUI.Button(new Rect(nativeWidth / 2f - 120f, nativeHeight / 2f + 40f, 240f, 65f), "Bus Parking 2"))
		{
			Application.OpenURL("market://details?id=com.bralevio.busparking2");
		}
		if (GUI.Button(new Rect(nativeWidth / 2f - 234f, nativeHeight / 2f + 120f, 468f, 60f), string.Empty, "MatchTheStonesBanner"))
		{
			Application.OpenURL("market://details?id=com.bralevio.matchthestones");
		}
		// Escape quits at once, even while a load is pending.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
		if (loading)
		{
			GUI.skin = skinLoadingWindow;
			GUI.Box(new Rect(nativeWidth / 2f - 150f, nativeHeight - 150f, 300f, 100f), "Loading...");
		}
	}
}
