/*
 * Plays whole journeys from the main menu through Play, then checks what Engine shows, which scene
 * Engine.level holds, object positions, saved PlayerPrefs, and calls counted in the console text
 * that Play.printed gathers over a test. The scene indices relied on are 0 for the main menu, 1
 * for bus select, 2 for the level menu, 3 for free driving, and 4 onward for numbered levels, so
 * level 1 is scene 4.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, played from the main menu as a person would, on the start's scenes.
/// </summary>
public class JobTests {
	[Fact]
	public void mainMenuShowsItsAdsOpensLinksAndStartsTheGame () {
		// Start-up loads one interstitial ad and one re-engagement ad, and draws the label at
		// (465, 30, 350, 60).
		Play.start("frames 1");
		Assert.True(Play.shows("Label") && Play.shows("(465, 30, 350, 60)"));
		Assert.Equal(1, Play.count("loadAd(LEADBOLT_INTERSTITIAL_SECTION_ID)"));
		Assert.Equal(1, Play.count("loadReEngagement(LEADBOLT_ENGAGEMENT_SECTION_ID)"));
		// Three taps open three store links, and pausing requests one audio ad.
		Play.lines("tap 640 412", "tap 640 472", "tap 640 550", "pause");
		Assert.Equal(3, Play.count("OpenURL market://details?id="));
		Assert.Equal(1, Play.count("loadAudioAd(LEADBOLT_AUDIO_SECTION_ID)"));
		// The Start Game tap first shows the loading box. The scene changes to 1 only on the next
		// frame.
		Play.lines("tap 640 352");
		Assert.True(Play.shows("Box \"Loading...\""));
		Play.lines("frames 1");
		Assert.Equal(1, Engine.level);
	}

	[Fact]
	public void appnextPopupButtonShowsTheBubble () {
		Play.start("tap 240 175");
		Assert.Equal(1, Play.count("com.appnext.appnextsdk.AppnextUnityPlugin.showBubble()"));
	}

	[Fact]
	public void busSelectGlidesTheNextBusInAndAcceptStoresIt () {
		// One Next tap and 120 frames let the glide finish: the second bus ends near x = 0, the
		// first has moved out to between -30 and -10, and the third is turned 60 to 65 degrees.
		Play.start("tap 640 352", "frames 2", "tap 1245 400", "frames 120");
		Assert.Equal(1, Play.count("HeyzapAds.start(0)"));
		Assert.InRange(Play.at("Bus2").position.x, -0.1f, 0.1f);
		Assert.InRange(Play.at("Bus1").position.x, -30, -10);
		Assert.InRange(Play.at("Bus3").rotation.eulerAngles.y, 60, 65);
		// Accept stores index 1 in the static LevelManager.selectedVehicleIndex and opens the
		// level menu. The driving test below relies on this choice.
		Play.lines("tap 530 702", "frames 1");
		Assert.Equal(1, LevelManager.selectedVehicleIndex);
		Assert.Equal(2, Engine.level);
	}

	[Fact]
	public void levelMenuOpensTheUnlockedLevelOnly () {
		Play.levelMenu("frames 1");
		// With empty prefs only level 1 is unlocked, and the next slot is a button with an empty
		// label.
		Assert.True(Play.shows("Button \"1\" (10, 90, 75, 80)"));
		Assert.True(Play.shows("Button \"\" (85, 90, 75, 80)"));
		// Tapping the locked slot leaves the level menu in place, while level 1's button loads
		// scene 4.
		Play.lines("tap 122 130", "frames 2");
		Assert.Equal(2, Engine.level);
		Play.lines("tap 47 130", "frames 2");
		Assert.Equal(4, Engine.level);
	}

	[Fact]
	public void levelScreenShowsBannerAndClockAndSwitchesCamera () {
		Play.level1("frames 1");
		// The clock shows seconds left and seconds elapsed: 59 and 0 at the start, then 56 and 3
		// after 180 frames, by which time the level banner is gone.
		Assert.True(Play.shows("Label \"Level: 1\""));
		Assert.True(Play.shows("Label \"59\"") && Play.shows("Label \"0\""));
		Play.lines("frames 180");
		Assert.False(Play.shows("Level: 1"));
		Assert.True(Play.shows("Label \"56\"") && Play.shows("Label \"3\""));
		Assert.True(Play.shows("Camera Camera1"));
		Play.lines("tap 1170 40", "frames 1");
		Assert.True(Play.shows("Camera Camera2"));
		Play.lines("tap 35 35", "frames 1");
		Assert.Equal(2, Engine.level);
	}

	[Fact]
	public void drivingMovesTheChosenBusForwardTurningThenInReverse () {
		// Selects the second bus and opens level 1, so Bus1 is removed and Bus2 is the one driven.
		Play.start("tap 640 352", "frames 2", "tap 1245 400", "frames 1", "tap 530 702", "frames 1", "tap 47 130", "frames 2");
		Play.lines("hold 1182 635 100", "drag 120 500 320 500 60", "frames 40");
		Transform bus = Play.at("Bus2");
		Assert.DoesNotContain(Engine.live(), o => o.name == "Bus1");
		Assert.InRange(bus.position.z, 2, 4);
		Assert.InRange(bus.rotation.eulerAngles.y, 1, 90);
		// After the shift to reverse, 20 frames pass before the position is taken.
		Play.lines("tap 1192 404", "frames 20");
		Vector3 before = bus.position;
		Play.lines("hold 1182 635 30", "frames 30");
		Assert.True(Play.shows("GUITexture GearBackward"));
		Assert.True(bus.position.z < before.z - 0.5f);
		// With the brake held alongside the pedal, the bus does not move over the next 28 frames.
		Play.lines("hold 1028 656 30", "hold 1182 635 30", "frames 2");
		before = bus.position;
		Play.lines("frames 28");
		Assert.Equal(before, bus.position);
	}

	[Fact]
	public void parkingCompletesTheLevelUnlocksTheNextAndSavesTheBestTime () {
		Play.level1("frames 60");
		// Two earlier tries are set so that the reset to 0 on completion can be seen.
		LevelManager.numTries = 2;
		Play.lines("enter Sensor1 ParkingSpot", "enter Sensor2 ParkingSpot", "enter Sensor3 ParkingSpot", "enter Sensor4 ParkingSpot", "frames 1");
		Assert.True(Play.shows("Box \"Level Completed!\""));
		// One second has passed, so a best time of 1 is new and saved under levelbesttime2.
		// lastlevel rises to 5, which brings up the level 2 button after the tap at 550 440.
		Assert.True(Play.shows("Label \"New Level Best Time: 1\""));
		Assert.Equal(5, PlayerPrefs.GetInt("lastlevel", 0));
		Assert.Equal(1, PlayerPrefs.GetInt("levelbesttime2", 0));
		Assert.Equal(0, LevelManager.numTries);
		Play.lines("tap 550 440", "frames 1");
		Assert.True(Play.shows("Button \"2\""));
	}

	[Fact]
	public void crashesCountOnceEachAndTheFourthShowsTheInterstitial () {
		// A wall hit shows the crash box and counts one try, and the frames after it add no more.
		Play.level1("hit Sensor1 Wall", "frames 3");
		Assert.True(Play.shows("Box \"Crashed!\""));
		Assert.Equal(1, LevelManager.numTries);
		// Each round retries and crashes again. The fourth crash shows the interstitial and resets
		// tries to 0.
		for (int i = 0; i < 3; i++) {
			Play.lines("tap 640 440", "frames 2", "hit Sensor1 Wall", "frames 2");
		}
		Assert.Equal(1, Play.count("HZInterstitialAd.show(default)"));
		Assert.Equal(0, LevelManager.numTries);
	}

	[Fact]
	public void timeRunsOutAfterTheLevelTime () {
		// The clock shows 59 through the first second, so time is up 59 s in.
		Play.level1("frames 3530");
		// level1 already played 2 frames, so 3532 frames stay under 3540 (59 s). 20 more frames
		// cross it, showing the time-up box with the clock at 0 and counting one try.
		Assert.False(Play.shows("Time is up!"));
		Play.lines("frames 20");
		Assert.True(Play.shows("Box \"Time is up!\"") && Play.shows("Label \"0\""));
		Assert.Equal(1, LevelManager.numTries);
	}

	[Fact]
	public void settingsPauseTheLevelSaveTheSensitivityAndReset () {
		// The bus drives for 30 frames, then the settings tap opens the window; position and clock
		// are sampled 60 frames later and must not change while it stays open.
		Play.level1("hold 1182 635 200", "frames 30", "tap 102 37", "frames 60");
		Vector3 before = Play.at("Bus1").position;
		int timeLeft = Play.find<GameManager>().getTimeLeft();
		Play.lines("frames 60");
		Assert.True(Play.shows("Box \"Settings\""));
		Assert.Equal(before, Play.at("Bus1").position);
		Assert.Equal(timeLeft, Play.find<GameManager>().getTimeLeft());
		// One plus tap raises the setting to 196, so sensitivity becomes 0.7 * (1 + 96 * 0.2) =
		// 14.14, and the label shows half the stored value, 98.
		Play.lines("tap 760 135", "frames 1");
		Assert.Equal(196, PlayerPrefs.GetInt("steeringSensitivity", 0));
		Assert.Equal(0.7f * (1 + 96 * 0.2f), Play.field<float>(Play.find<SteeringWheel>(), "steeringSensitivity"), 3);
		Assert.True(Play.shows("Label \"Steering sensitivity(98):\""));
		// Reset writes 100, 30 and 30. Closing the window lets the still-held pedal move the bus
		// on.
		Play.lines("tap 585 275", "frames 1");
		Assert.Equal(new[] { 100, 30, 30 }, new[] { "steeringSensitivity", "steeringPosX", "steeringPosY" }.Select(k => PlayerPrefs.GetInt(k, 0)));
		Play.lines("tap 695 275", "frames 10");
		Assert.False(Play.shows("Settings"));
		Assert.True(Play.at("Bus1").position.z > before.z);
	}

	[Fact]
	public void freeDrivingHasNoBannerAndNoClock () {
		// Free driving is scene 3, and after 300 frames there is no label and the clock still
		// reads the full 60.
		Play.levelMenu("tap 105 762", "frames 2", "frames 300");
		Assert.Equal(3, Engine.level);
		Assert.DoesNotContain(Engine.shown, s => s.StartsWith("Label"));
		Assert.Equal(60, Play.find<GameManager>().getTimeLeft());
	}

	[Fact]
	public void rearMirrorKeepsItsHeight () {
		Play.level1("frames 1");
		Assert.Equal(2.9f, Play.at("RearMirror").position.y);
	}

	[Fact]
	public void levelDataAndCheckPointsCompleteTheLevel () {
		// getLevelString is indexed by scene, so index 4 gives level 1's label.
		Assert.Equal("1cr", LevelManager.getLevelID(1));
		Assert.Equal("Level: 1", LevelManager.getLevelString(4));
		Assert.Equal("***", LevelManager.getLevelStar(8));
		Play.level1();
		LevelManager.ResetCheckPoints();
		// maxCheckPoints - 1 checkpoints do not complete the level. The last one does, and saves
		// lastlevel 5 from scene 4.
		for (int i = 1; i < LevelManager.maxCheckPoints; i++) {
			LevelManager.AddOneCheckPoint();
		}
		Assert.False(LevelManager.isLevelCompleted());
		LevelManager.AddOneCheckPoint();
		Assert.True(LevelManager.isLevelCompleted());
		Assert.Equal(5, PlayerPrefs.GetInt("lastlevel", 0));
	}

	[Fact]
	public void insideCameraCopiesItselfAndBecomesTheMainCamera () {
		// The main menu has no camera, so the first copy has no main camera to untag.
		Play.start();
		// Each InsideCamera copies the shared insideCam as a clone at (0, 1, 0) and makes the copy
		// the main camera.
		Camera inside = new GameObject("Inside Camera").AddComponent<Camera>();
		new GameObject("Bus").AddComponent<InsideCamera>().insideCam = inside;
		Play.frame();
		Camera first = Camera.main;
		Assert.Equal("Inside Camera(Clone)", first.gameObject.name);
		Assert.Equal(new Vector3(0, 1, 0), first.transform.position);
		// A second copy takes over Camera.main and leaves the first copy untagged. The source
		// camera is never tagged.
		new GameObject("Bus").AddComponent<InsideCamera>().insideCam = inside;
		Play.frame();
		Assert.NotSame(first, Camera.main);
		Assert.Equal(new[] { "Untagged", "Untagged" }, new[] { first.tag, inside.tag });
	}

	[Fact]
	public void airPlayAdShowsAtMostThreeTimesASession () {
		Play.levelMenu();
		LevelMenu menu = Play.find<LevelMenu>();
		// Four calls print the ad call only three times, which is the per-session limit.
		Play.capture(() => Enumerable.Range(0, 4).ToList().ForEach(i => menu.showAirPlayAd()));
		Assert.Equal(3, Play.count("com.unity3d.player.UnityPlayer.currentActivity.showAirPlayAd()"));
	}
}
