/*
 * Checks the branch rules of the menus, LevelManager and the outcome window, either by playing
 * script lines through Play or by calling LevelManager's static methods directly. Several tests
 * write PlayerPrefs such as lastlevel or steeringSensitivity before the scene that reads them
 * loads, so the written value is the one used.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches of the menus, LevelManager and the level's outcome window.
/// </summary>
public class MenuRuleTests {
	[Fact]
	public void escapeQuitsTheMainMenuAndGoesBackEverywhereElse () {
		// Each Escape steps back one scene: from level 1 to the level menu (2), then to bus select
		// (1), then to the main menu (0). The next press quits once, with one audio ad request.
		Play.level1("key Escape");
		Assert.Equal(2, Engine.level);
		Play.lines("key Escape", "frames 1");
		Assert.Equal(1, Engine.level);
		Play.lines("key Escape");
		Assert.Equal(0, Engine.level);
		Play.lines("key Escape");
		Assert.True(Engine.quitting);
		Assert.Equal(1, Play.count("Application.Quit"));
		Assert.Equal(1, Play.count("loadAudioAd(LEADBOLT_AUDIO_SECTION_ID)"));
	}

	[Fact]
	public void busSelectWaitsASecondWrapsOnNextStopsOnPreviousAndGoesBack () {
		Play.start("tap 640 352", "frames 2");
		VehicleSelect select = Play.find<VehicleSelect>();
		// The second tap comes within a second of the first and is ignored, so the index is 1, not
		// 2.
		Play.lines("tap 1245 400", "tap 1245 400");
		Assert.Equal(1, Play.field<int>(select, "currentVehicleIndex"));
		// With three buses, Next from index 2 wraps to 0, and the bus that left is parked at x =
		// 60.
		Play.lines("frames 60", "tap 1245 400", "frames 60", "tap 1245 400");
		Assert.Equal(0, Play.field<int>(select, "currentVehicleIndex"));
		Assert.Equal(60, Play.at("Bus2").position.x);
		// Previous at index 0 does not wrap.
		Play.lines("frames 60", "tap 35 400");
		Assert.Equal(0, Play.field<int>(select, "currentVehicleIndex"));
		Play.lines("tap 750 702");
		Assert.Equal(0, Engine.level);
	}

	[Fact]
	public void levelMenuOpensLevelsUpToLastLevelMinusThreeAtScenePlusThree () {
		Play.start();
		// lastlevel is written before the level menu loads, so 6 - 3 = 3 levels are open, with
		// button 3 at x = 160 followed by a blank one. Tapping level 3 loads scene 3 + 3 = 6.
		PlayerPrefs.SetInt("lastlevel", 6);
		Play.lines("tap 640 352", "frames 2", "tap 530 702", "frames 1");
		Assert.True(Play.shows("Button \"3\" (160, 90, 75, 80)"));
		Assert.True(Play.shows("Button \"\" (235, 90, 75, 80)"));
		Play.lines("tap 197 130", "frames 2");
		Assert.Equal(6, Engine.level);
	}

	[Fact]
	public void levelMenuBackAndFreeDrivingLoadTheirScenesAndTheWallAdShowsOnTheSecondVisit () {
		// Going back loads scene 1 without a wall ad. Returning makes the second call, and that
		// one shows it.
		Play.levelMenu("tap 65 60", "frames 2");
		Assert.Equal(1, Engine.level);
		Assert.Equal(0, Play.count("LEADBOLT_WALL_SECTION_ID"));
		Play.lines("tap 530 702", "frames 1");
		Assert.Equal(1, Play.count("loadAd(LEADBOLT_WALL_SECTION_ID)"));
		Play.lines("tap 105 762", "frames 2");
		Assert.Equal(3, Engine.level);
	}

	[Fact]
	public void levelDataIsNullPastTheFilledRangeAndThrowsPastTheArrays () {
		// Indices inside the arrays but past their filled entries return null, while indices past
		// the arrays throw.
		Assert.Null(LevelManager.getLevelID(51));
		Assert.Null(LevelManager.getLevelString(26));
		Assert.Null(LevelManager.getLevelStar(22));
		Assert.Throws<IndexOutOfRangeException>(() => LevelManager.getLevelID(60));
		Assert.Throws<IndexOutOfRangeException>(() => LevelManager.getLevelString(50));
		Assert.Throws<IndexOutOfRangeException>(() => LevelManager.getLevelStar(50));
	}

	[Fact]
	public void checkPointsAndParkingOnlyRaiseTheUnlockedLevelAndKeepAFasterBestTime () {
		Play.levelMenu();
		// A saved lastlevel of 9 is above what finishing level 1 gives, and a best time of 0 beats
		// the roughly 1 s run, so neither value is overwritten.
		PlayerPrefs.SetInt("lastlevel", 9);
		PlayerPrefs.SetInt("levelbesttime2", 0);
		Play.lines("tap 47 130", "frames 62");
		LevelManager.ResetCheckPoints();
		for (int i = 0; i < LevelManager.maxCheckPoints; i++) {
			LevelManager.AddOneCheckPoint();
		}
		Play.lines("enter Sensor1 ParkingSpot", "enter Sensor2 ParkingSpot", "enter Sensor3 ParkingSpot", "enter Sensor4 ParkingSpot", "frames 1");
		Assert.True(Play.shows("Label \"Level Best Time: 0\""));
		Assert.Equal(9, PlayerPrefs.GetInt("lastlevel", 0));
		Assert.Equal(0, PlayerPrefs.GetInt("levelbesttime2", -1));
	}

	[Fact]
	public void interstitialAndBannerShowOnceASessionAndTheWallAdOnlyOnTheSecondCall () {
		Play.start("frames 1");
		// Clears the start-up output so that only the calls made inside capture are counted.
		Play.printed = "";
		Play.capture(() => {
			for (int i = 0; i < 3; i++) {
				LevelManager.showLeadBoltInterstitialAd();
				LevelManager.showLeadBoltBannerAd();
				LevelManager.showLeadBoltWallAd();
			}
		});
		Assert.Equal(1, Play.count("LEADBOLT_INTERSTITIAL_SECTION_ID"));
		Assert.Equal(1, Play.count("LEADBOLT_BANNER_SECTION_ID"));
		Assert.Equal(1, Play.count("LEADBOLT_WALL_SECTION_ID"));
	}

	[Fact]
	public void completedLevelRestartsAndOpensTheNextLevel () {
		string[] park = { "enter Sensor1 ParkingSpot", "enter Sensor2 ParkingSpot", "enter Sensor3 ParkingSpot", "enter Sensor4 ParkingSpot", "frames 1" };
		Play.level1(park);
		// Restart reloads scene 4 without the completion box. After parking again, Next loads
		// scene 5.
		Play.lines("tap 640 440", "frames 2");
		Assert.Equal(4, Engine.level);
		Assert.False(Play.shows("Level Completed!"));
		Play.lines(park);
		Play.lines("tap 730 440", "frames 2");
		Assert.Equal(5, Engine.level);
	}

	[Fact]
	public void skipIsOfferedOnlyBelowLastLevelPlusTwoAndBeforeTheLastScene () {
		// A crash offers Skip while the scene is below lastlevel + 2 = 6. Two skips reach scene 6,
		// where Skip is no longer offered.
		Play.level1("hit Sensor1 Wall", "frames 1", "tap 730 440", "frames 1", "hit Sensor1 Wall", "frames 1", "tap 730 440", "frames 1");
		Assert.Equal(6, Engine.level);
		Play.lines("hit Sensor1 Wall", "frames 1");
		Assert.True(Play.shows("Crashed!"));
		Assert.False(Play.shows("Skip"));
		// With lastlevel 30 the limit is 32, so Skip's absence at scene 25 comes from the
		// last-scene rule.
		PlayerPrefs.SetInt("lastlevel", 30);
		Application.LoadLevel(25);
		Play.lines("frames 2", "hit Sensor1 Wall", "frames 1");
		Assert.True(Play.shows("Crashed!"));
		Assert.False(Play.shows("Skip"));
	}

	[Fact]
	public void displayedSensitivityHasAMinimumOfOne () {
		Play.levelMenu();
		// A setting of 1 would display below 1 when halved, so the label shows the minimum, 1.
		PlayerPrefs.SetInt("steeringSensitivity", 1);
		Play.lines("tap 47 130", "frames 2", "tap 102 37");
		Assert.True(Play.shows("Label \"Steering sensitivity(1):\""));
	}
}
