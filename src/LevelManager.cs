/*
 * Holds static state that outlives scene loads: checkpoint progress, which unlocks levels through
 * the "lastlevel" PlayerPrefs key, tables of level IDs, labels and star strings, ad impression
 * counters, and the chosen vehicle. Each table getter refills its array on every call and then
 * indexes it, so no setup call is needed first. Each ad method wraps the current Android activity
 * in a Java wrapper object and asks it to load one ad kind. Some of these are limited by the
 * static counters, which Start zeroes.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelManager : MonoBehaviour
{
	[NonSerialized]
	public static int maxCheckPoints = 5;

	[NonSerialized]
	private static int numCheckPoints;

	[NonSerialized]
	public static string[] levelMessages = new string[50];

	[NonSerialized]
	public static string[] levelStars = new string[50];

	/// <summary>
	/// Has 60 slots but getLevelID fills only 0 to 50.
	/// </summary>
	[NonSerialized]
	public static string[] levelIDs = new string[60];

	[NonSerialized]
	public static int selectedVehicleIndex;

	[NonSerialized]
	public static GameObject selectedVehicle;

	/// <summary>
	/// Impression counters are static, so they keep their values across scene loads until Start
	/// zeroes them.
	/// </summary>
	[NonSerialized]
	public static int airPlayAdImps;

	[NonSerialized]
	public static int leadBoltWallAdImps;

	[NonSerialized]
	public static int levelsPlayed;

	[NonSerialized]
	public static int leadBoltBannerImps;

	[NonSerialized]
	public static int leadBoltInterstitialImps;

	[NonSerialized]
	public static float appnextPopupTime;

	[NonSerialized]
	public static int numTries;

	/// <summary>
	/// Zeroes every counter each time a LevelManager component starts. This lets the once-only
	/// interstitial and banner load again and restarts the wall-ad count from the first call.
	/// </summary>
	public virtual void Start()
	{
		airPlayAdImps = 0;
		leadBoltWallAdImps = 0;
		leadBoltBannerImps = 0;
		leadBoltInterstitialImps = 0;
		levelsPlayed = 0;
		appnextPopupTime = 0f;
		numTries = 0;
	}

	public static void initLevelString()
	{
	}

	public virtual void Update()
	{
	}

	public static void setSelectedVehicleIndex(int index)
	{
		selectedVehicleIndex = index;
		Debug.Log("selectedVehicleIndex: " + selectedVehicleIndex);
	}

	/// <summary>
	/// Rewrites slots 0 to 50 on each call and returns the requested slot. Slots 51 to 59 stay
	/// null, and any index outside 0 to 59 throws IndexOutOfRangeException.
	/// </summary>
	public static string getLevelID(int level)
	{
		levelIDs[0] = "emty";
		levelIDs[1] = "1cr";
		levelIDs[2] = "1cM";
		levelIDs[3] = "1cV";
		levelIDs[4] = "1cm";
		levelIDs[5] = "1co";
		levelIDs[6] = "1ck";
		levelIDs[7] = "1ce";
		levelIDs[8] = "1cC";
		levelIDs[9] = "1cD";
		levelIDs[10] = "1cG";
		levelIDs[11] = "1c4";
		levelIDs[12] = "1P3";
		levelIDs[13] = "1Pt";
		levelIDs[14] = "1PR";
		levelIDs[15] = "1Pf";
		levelIDs[16] = "1PN";
		levelIDs[17] = "1Pi";
		levelIDs[18] = "1Pg";
		levelIDs[19] = "1P8";
		levelIDs[20] = "1Pd";
		levelIDs[21] = "1PS";
		levelIDs[22] = "1Pz";
		levelIDs[23] = "1PU";
		levelIDs[24] = "1P9";
		levelIDs[25] = "1PQ";
		levelIDs[26] = "1Pp";
		levelIDs[27] = "1Pu";
		levelIDs[28] = "1Pr";
		levelIDs[29] = "1P7";
		levelIDs[30] = "1Pc";
		levelIDs[31] = "1PK";
		levelIDs[32] = "1P2";
		levelIDs[33] = "1PM";
		levelIDs[34] = "1PV";
		levelIDs[35] = "1Pm";
		levelIDs[36] = "1Po";
		levelIDs[37] = "1Pk";
		levelIDs[38] = "1Pe";
		levelIDs[39] = "1PC";
		levelIDs[40] = "1PD";
		levelIDs[41] = "1PG";
		levelIDs[42] = "1P4";
		levelIDs[43] = "1K3";
		levelIDs[44] = "1Kt";
		levelIDs[45] = "1KR";
		levelIDs[46] = "1Kf";
		levelIDs[47] = "1KN";
		levelIDs[48] = "1Ki";
		levelIDs[49] = "1Kg";
		levelIDs[50] = "1K8";
		return levelIDs[level];
	}

	/// <summary>
	/// Indices 0 to 3 give empty strings, and index n from 4 to 25 gives "Level: n-3", the same
	/// offset that LevelMenu uses between level numbers and scenes. For example, 7 returns "Level:
	/// 4". Indices 26 to 49 return null.
	/// </summary>
	public static string getLevelString(int level)
	{
		levelMessages[0] = string.Empty;
		levelMessages[1] = string.Empty;
		levelMessages[2] = string.Empty;
		levelMessages[3] = string.Empty;
		levelMessages[4] = "Level: 1";
		levelMessages[5] = "Level: 2";
		levelMessages[6] = "Level: 3";
		levelMessages[7] = "Level: 4";
		levelMessages[8] = "Level: 5";
		levelMessages[9] = "Level: 6";
		levelMessages[10] = "Level: 7";
		levelMessages[11] = "Level: 8";
		levelMessages[12] = "Level: 9";
		levelMessages[13] = "Level: 10";
		levelMessages[14] = "Level: 11";
		levelMessages[15] = "Level: 12";
		levelMessages[16] = "Level: 13";
		levelMessages[17] = "Level: 14";
		levelMessages[18] = "Level: 15";
		levelMessages[19] = "Level: 16";
		levelMessages[20] = "Level: 17";
		levelMessages[21] = "Level: 18";
		levelMessages[22] = "Level: 19";
		levelMessages[23] = "Level: 20";
		levelMessages[24] = "Level: 21";
		levelMessages[25] = "Level: 22";
		return levelMessages[level];
	}

	/// <summary>
	/// Maps an index to a run of asterisks: 4 gives one, 5 to 7 give two, 8 to 12 give three and 13
	/// to 21 give four. Indices 0 to 3 give empty strings and 22 to 49 give null.
	/// </summary>
	public static string getLevelStar(int level)
	{
		levelStars[0] = string.Empty;
		levelStars[1] = string.Empty;
		levelStars[2] = string.Empty;
		levelStars[3] = string.Empty;
		levelStars[4] = "*";
		levelStars[5] = "**";
		levelStars[6] = "**";
		levelStars[7] = "**";
		levelStars[8] = "***";
		levelStars[9] = "***";
		levelStars[10] = "***";
		levelStars[11] = "***";
		levelStars[12] = "***";
		levelStars[13] = "****";
		levelStars[14] = "****";
		levelStars[15] = "****";
		levelStars[16] = "****";
		levelStars[17] = "****";
		levelStars[18] = "****";
		levelStars[19] = "****";
		levelStars[20] = "****";
		levelStars[21] = "****";
		return levelStars[level];
	}

	public static bool isLevelCompleted()
	{
		return numCheckPoints >= maxCheckPoints;
	}

	public static void ResetCheckPoints()
	{
		numCheckPoints = 0;
	}

	/// <summary>
	/// Counts one checkpoint. Once the count reaches maxCheckPoints, it raises "lastlevel" to the
	/// current scene index plus one. The value is only ever raised, so replaying an earlier level
	/// keeps later progress. Calls past the limit check again but store nothing new.
	/// </summary>
	public static void AddOneCheckPoint()
	{
		numCheckPoints++;
		if (numCheckPoints >= maxCheckPoints)
		{
			// Worked example: finishing scene 4 gives 5, which is above the default 4, so 5 is
			// stored. LevelMenu then enables level buttons up to 5 - 3 = 2.
			int level = Application.loadedLevel + 1;
			int savedLastLevel = PlayerPrefs.GetInt("lastlevel", 4);
			if (level > savedLastLevel)
			{
				PlayerPrefs.SetInt("lastlevel", level);
				PlayerPrefs.Save();
			}
		}
	}

	/// <summary>
	/// Loads the interstitial at most once until Start resets the counter. The counter rises only
	/// after the Java call returns.
	/// </summary>
	public static void showLeadBoltInterstitialAd()
	{
		if (leadBoltInterstitialImps > 0)
		{
			return;
		}
		// Gets the running Android activity from UnityPlayer and passes it to the wrapper's
		// constructor. Every ad method below repeats these three steps.
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject leadBolt = new AndroidJavaObject("com.unity.wrapper.LeadBoltUnity", new object[1] { activity });
		leadBolt.Call("loadAd", "LEADBOLT_INTERSTITIAL_SECTION_ID");
		leadBoltInterstitialImps++;
	}

	/// <summary>
	/// Has no counter, so every call builds a new wrapper and asks for another load.
	/// </summary>
	public static void showLeadBoltAudioAd()
	{
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject leadBolt = new AndroidJavaObject("com.unity.wrapper.LeadBoltUnity", new object[1] { activity });
		leadBolt.Call("loadAudioAd", "LEADBOLT_AUDIO_SECTION_ID");
	}

	public static void showLeadBoltAlertAd()
	{
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject leadBolt = new AndroidJavaObject("com.unity.wrapper.LeadBoltUnity", new object[1] { activity });
		leadBolt.Call("loadAd", "LEADBOLT_ALERT_SECTION_ID");
	}

	/// <summary>
	/// Uses the same once-until-reset gate as the interstitial, kept in its own counter.
	/// </summary>
	public static void showLeadBoltBannerAd()
	{
		if (leadBoltBannerImps > 0)
		{
			return;
		}
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject leadBolt = new AndroidJavaObject("com.unity.wrapper.LeadBoltUnity", new object[1] { activity });
		leadBolt.Call("loadAd", "LEADBOLT_BANNER_SECTION_ID");
		leadBoltBannerImps++;
	}

	public static void showLeadBoltWallAd()
	{
		// The counter rises on every call, and the range test passes only when it equals exactly
		// 2. Only the second call after a reset loads the ad; calls 1, 3 and 4 do nothing.
		// LevelMenu.Start makes this call, so the ad comes on the second time the level menu
		// opens.
		leadBoltWallAdImps++;
		if (leadBoltWallAdImps >= 2 && leadBoltWallAdImps <= 2)
		{
			AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject leadBolt = new AndroidJavaObject("com.unity.wrapper.LeadBoltUnity", new object[1] { activity });
			leadBolt.Call("loadAd", "LEADBOLT_WALL_SECTION_ID");
		}
	}

	/// <summary>
	/// Has no counter, so each call makes a new load request.
	/// </summary>
	public static void showLeadBoltEngagement()
	{
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject leadBolt = new AndroidJavaObject("com.unity.wrapper.LeadBoltUnity", new object[1] { activity });
		leadBolt.Call("loadReEngagement", "LEADBOLT_ENGAGEMENT_SECTION_ID");
	}
}
