/*
 * Draws the level-select screen with immediate-mode GUI in a 1280x800 design space scaled to the
 * screen. It lays out one button per level and enables only the levels unlocked by the "lastlevel"
 * value that LevelManager.AddOneCheckPoint writes. Level i loads scene i + 3, Back and Escape load
 * scene 1, and Free Driving loads scene 3. A click in OnGUI only records the target and sets
 * loading; the next Update performs the load.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelMenu : MonoBehaviour
{
	public GUISkin skinEnabled;

	public GUISkin skinDisabled;

	public GUISkin skinBackButton;

	public GUISkin skinLoadingWindow;

	public GUISkin skinNextLevelRow;

	public GUISkin skinPrevLevelRow;

	private int lastLevel;

	private int numLevels;

	private bool loading;

	private float loadingTime;

	private int levelToLoad;

	private int rowIndex;

	private float nativeWidth;

	private float nativeHeight;

	public LevelMenu()
	{
		numLevels = 22;
		nativeWidth = 1280f;
		nativeHeight = 800f;
	}

	public virtual void Start()
	{
		loading = false;
		loadingTime = 0f;
		rowIndex = 1;
		// Every scene after the first four counts as a level; for example, 26 scenes give 22
		// levels.
		numLevels = Application.levelCount - 4;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		lastLevel = PlayerPrefs.GetInt("lastlevel", 4);
		LevelManager.showLeadBoltWallAd();
	}

	public virtual void OnApplicationPause(bool pauseStatus)
	{
		LevelManager.showLeadBoltAudioAd();
	}

	public virtual void Update()
	{
		// loadingTime goes from 0 to 1 after the call, so LoadLevel runs once even though loading
		// stays true.
		if (loading && loadingTime == 0f)
		{
			Application.LoadLevel(levelToLoad);
			loadingTime += 1f;
		}
	}

	public virtual void onWindow()
	{
	}

	public virtual void showAirPlayAd()
	{
		if (LevelManager.airPlayAdImps >= 3)
		{
			return;
		}
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		activity.Call("showAirPlayAd");
		LevelManager.airPlayAdImps++;
	}

	public virtual void OnGUI()
	{
		// Screen.width is an int divided by a float, which gives a fractional scale; a 1920x1200
		// screen scales by 1.5 on both axes.
		float scaleX = Screen.width / nativeWidth;
		float scaleY = Screen.height / nativeHeight;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(scaleX, scaleY, 1f));
		GUI.skin = skinEnabled;
		GUI.Box(new Rect(0f, 0f, nativeWidth, nativeHeight), string.Empty);
		int buttonWidth = 75;
		int buttonHeight = 80;
		int column = 1;
		int row = 1;
		// Worked numbers: (int)(1280 / 76) gives 16 columns and (int)(800 / 81 - 1) gives 8 rows.
		// Column wraps back to 1 when it reaches 16, so each row holds 15 buttons.
		int columns = (int)(nativeWidth / (buttonWidth + 1));
		int rows = (int)(nativeHeight / (buttonHeight + 1) - 1f);
		int offsetY = 0;
		// rowIndex 1 gives 0, which is clamped to 1; rowIndex 2 gives 16.
		int firstLevel = columns * rowIndex - columns;
		if (firstLevel < 1)
		{
			firstLevel = 1;
		}
		// First page: (16 - 1) * 8 - 1 + 1 = 120, which is then capped at numLevels.
		int lastShownLevel = (columns - 1) * rows;
		lastShownLevel--;
		lastShownLevel += firstLevel;
		if (lastShownLevel > numLevels)
		{
			lastShownLevel = numLevels;
		}
		for (int i = firstLevel; i <= lastShownLevel; i++)
		{
			// With the default lastlevel of 4, only level 1 is enabled.
			if (i <= lastLevel - 3)
			{
				GUI.skin = skinEnabled;
				if (GUI.Button(new Rect((column - 1) * buttonWidth + 10, row * buttonHeight + 10 + offsetY, buttonWidth, buttonHeight), i.ToString()) && !loading)
				{
					loading = true;
					levelToLoad = i + 3;
					loadingTime = 0f;
				}
			}
			else
			{
				GUI.skin = skinDisabled;
				GUI.Button(new Rect((column - 1) * buttonWidth + 10, row * buttonHeight + 10 + offsetY, buttonWidth, buttonHeight), string.Empty);
			}
			if (row <= rows && column < columns)
			{
				column++;
			}
			if (column == columns)
			{
				column = 1;
				if (row < rows)
				{
					row++;
				}
			}
		}
		GUI.skin = skinEnabled;
		// Draws the title in black shifted 4 units right and then in white on top, which gives a
		// drop shadow.
		GUI.color = new Color(0f, 0f, 0f);
		GUI.Label(new Rect(nativeWidth / 2f - 146f, 20f, 300f, 60f), "Select Level");
		GUI.color = new Color(1f, 1f, 1f);
		GUI.Label(new Rect(nativeWidth / 2f - 150f, 20f, 300f, 60f), "Select Level");
		GUI.skin = skinBackButton;
		if (GUI.Button(new Rect(5f, 30f, 120f, 60f), "Back") && !loading)
		{
			loading = true;
			levelToLoad = 1;
			loadingTime = 0f;
		}
		if (Input.GetKeyDown(KeyCode.Escape) && !loading)
		{
			loading = true;
			levelToLoad = 1;
			loadingTime = 0f;
		}
		GUI.skin = skinEnabled;
		if (GUI.Button(new Rect(5f, nativeHeight - 70f, 200f, 65f), "Free Driving") && !loading)
		{
			loading = true;
			levelToLoad = 3;
			loadingTime = 0f;
		}
		// The arrows appear only when the levels do not fit on the page; on the first page that
		// needs more than 120 levels.
		if (lastShownLevel < numLevels + (firstLevel - 1))
		{
			GUI.skin = skinPrevLevelRow;
			if (GUI.Button(new Rect(nativeWidth - 65f, nativeHeight / 2f - 70f, 60f, 60f), string.Empty) && !loading)
			{
				rowIndex--;
				if (rowIndex < 1)
				{
					rowIndex = 1;
				}
			}
			GUI.skin = skinNextLevelRow;
			// Integer division caps paging: with 250 levels, 250 / (7 * 16) = 2, times 7 gives 14,
			// so next works up to rowIndex 14.
			if (GUI.Button(new Rect(nativeWidth - 65f, nativeHeight / 2f + 20f, 60f, 60f), string.Empty) && !loading && rowIndex <= numLevels / ((rows - 1) * columns) * (rows - 1))
			{
				rowIndex++;
			}
		}
		if (loading)
		{
			GUI.skin = skinLoadingWindow;
			GUI.Box(new Rect(nativeWidth / 2f - 150f, nativeHeight / 2f, 300f, 100f), "Loading...");
		}
	}
}
