/*
 * Drives level 1 through Play script lines and single touch frames, then reads private fields of
 * Pedals, SteeringWheel and GameManager by reflection to check the per-frame arithmetic of accel,
 * wheel angle, steer and sensitivity, and when the crash and completion flags may change. Each
 * test first calls Play.level1, which clears PlayerPrefs and plays the menus into level 1.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules of the pedals, gear, wheel, parking sensors and GameManager, in level 1.
/// </summary>
public class DrivingRuleTests {
	static Touch finger (float x, float y, TouchPhase phase) {
		return new Touch { position = new Vector2(x, y), phase = phase };
	}

	[Fact]
	public void pedalsClampForwardAndReverseAccel () {
		Play.level1();
		Pedals pedals = Play.find<Pedals>();
		// With no rpm handed on, only the clamps limit accel.
		Play.find<GameManager>().enabled = false;
		// One held frame gives the first step, 0.8. After 200 frames accel sits on the forward
		// clamp, 1.2 * 1.1 = 1.32.
		Play.lines("hold 1182 635 2", "frames 1");
		Assert.Equal(0.8f, Play.field<float>(pedals, "accel"));
		Play.lines("hold 1182 635 200", "frames 200");
		Assert.Equal(1.2f * 1.1f, Play.field<float>(pedals, "accel"), 4);
		// The tap puts the gear in reverse, so the same pedal gives -0.8 and then the reverse
		// clamp, -1.3 * 1.1 = -1.43.
		Play.lines("tap 1192 404", "hold 1182 635 2", "frames 1");
		Assert.Equal(-0.8f, Play.field<float>(pedals, "accel"));
		Play.lines("hold 1182 635 200", "frames 200");
		Assert.Equal(-1.3f * 1.1f, Play.field<float>(pedals, "accel"), 4);
	}

	[Fact]
	public void pedalsAddNoAccelAboveRpm50 () {
		// GameManager stays enabled here, so once rpm passes 50 the pedal adds nothing and accel
		// settles between 1 and 1.1, short of 1.32.
		Play.level1("hold 1182 635 200", "frames 200");
		Assert.InRange(Play.field<float>(Play.find<Pedals>(), "accel"), 1, 1.1f);
	}

	[Fact]
	public void brakeZeroesAccelAndReleaseDecaysIt () {
		Play.level1("hold 1182 635 30", "frames 30");
		Pedals pedals = Play.find<Pedals>();
		float accel = Play.field<float>(pedals, "accel");
		// The hold has ended, so one frame without the pedal scales accel by 0.95.
		Play.lines("frames 1");
		Assert.Equal(accel * 0.95f, Play.field<float>(pedals, "accel"), 4);
		Play.lines("tap 1028 656");
		Assert.Equal(0, Play.field<float>(pedals, "accel"));
	}

	[Fact]
	public void gearTapFlipsGearAndBothTexturesAndIgnoresTouchesForAQuarterSecond () {
		Play.level1("tap 1192 404");
		Gear gear = Play.find<Gear>();
		Assert.Equal(0, gear.getGear());
		Assert.True(!gear.gearForward.enabled && gear.gearBackward.enabled);
		// A second tap in the same frame falls inside the quarter second and is ignored. After 15
		// frames, which is 0.25 s at 60 frames a second, a tap flips the gear back.
		Play.lines("tap 1192 404");
		Assert.Equal(0, gear.getGear());
		Play.lines("frames 15", "tap 1192 404");
		Assert.Equal(1, gear.getGear());
		Assert.True(gear.gearForward.enabled && !gear.gearBackward.enabled);
	}

	// The wheel's pivot is at (222, 578) on the 1280x800 screen.
	[Fact]
	public void wheelSteersRightClockwiseAndLeftAntiClockwise () {
		Play.level1();
		SteeringWheel wheel = Play.find<SteeringWheel>();
		Play.frame(finger(150, 500, TouchPhase.Began));
		Play.frame(finger(300, 500, TouchPhase.Moved));
		// One moved frame from left of the pivot to right of it adds 0.7 + 40/60 ≈ 1.367 degrees
		// clockwise.
		Assert.Equal(0.7f + 40 / 60f, wheel.angle, 4);
		Play.frame(finger(300, 500, TouchPhase.Ended));
		Assert.Equal(0, wheel.angle);
		Play.frame(finger(300, 500, TouchPhase.Began));
		Play.frame(finger(150, 500, TouchPhase.Moved));
		Assert.Equal(-0.7f - 40 / 60f, wheel.angle, 4);
		// A low setting makes each step less than a degree, which still adds up.
		PlayerPrefs.SetInt("steeringSensitivity", 50);
		wheel.updateSteeringSensitivity();
		Play.frame(finger(150, 500, TouchPhase.Ended));
		Play.frame(finger(150, 500, TouchPhase.Began));
		Play.frame(finger(300, 500, TouchPhase.Moved));
		Play.frame(finger(300, 520, TouchPhase.Moved));
		// At 0.7 / 11 ≈ 0.064 per step, two moved frames give 2 * (0.064 + 0.667) ≈ 1.461 degrees,
		// so the fractional steps are kept.
		Assert.Equal(2 * (0.7f / 11 + 40 / 60f), wheel.angle, 4);
	}

	[Fact]
	public void wheelStopsAt540SpringsBackAndSendsAngleTimes0004UpTo1 () {
		Play.level1();
		SteeringWheel wheel = Play.find<SteeringWheel>();
		GameManager game = Play.find<GameManager>();
		Play.frame(finger(150, 500, TouchPhase.Began));
		// Holding still shows steer = angle * 0.004, so an angle of 100 gives 0.4.
		wheel.angle = 100;
		Play.frame(finger(150, 500, TouchPhase.Stationary));
		Assert.Equal(0.4f, Play.field<float>(game, "steer"), 4);
		wheel.angle = 539;
		// The step from 539 stops at 540. Then 540 * 0.004 = 2.16, which is capped to a steer of
		// 1.
		Play.frame(finger(300, 500, TouchPhase.Moved));
		Assert.Equal(540, wheel.angle);
		Assert.Equal(1, Play.field<float>(game, "steer"));
		Play.frame(finger(300, 500, TouchPhase.Ended));
		Assert.InRange(wheel.angle, 530, 538);
		Play.lines("frames 200");
		Assert.Equal(0, wheel.angle);
	}

	[Fact]
	public void sensitivitySettingGives07At100AndScalesAboveAndBelow () {
		Play.level1();
		SteeringWheel wheel = Play.find<SteeringWheel>();
		// Above 100 the value is 0.7 * (1 + (setting - 100) * 0.2), so 101 gives 0.84 and 150
		// gives 7.7. Below 100 it is 0.7 / (1 + (100 - setting) * 0.2), so 99 gives 0.583 and 50
		// gives 0.0636.
		foreach ((int setting, float sensitivity) in new[] { (100, 0.7f), (101, 0.84f), (150, 7.7f), (99, 0.7f / 1.2f), (50, 0.7f / 11) }) {
			PlayerPrefs.SetInt("steeringSensitivity", setting);
			wheel.updateSteeringSensitivity();
			Assert.Equal(sensitivity, Play.field<float>(wheel, "steeringSensitivity"), 4);
		}
	}

	[Fact]
	public void wheelTouchCountsWithin20Pixels () {
		Play.level1();
		SteeringWheel wheel = Play.find<SteeringWheel>();
		// The distance test is strict: 19 pixels counts as a touch and 20 does not.
		Assert.True(wheel.isTouch(wheel.pos + new Vector2(19, 0)));
		Assert.False(wheel.isTouch(wheel.pos + new Vector2(0, 20)));
	}

	[Fact]
	public void parkingSpotGroundAndItsOwnColliderAreNoCrash () {
		Play.level1("hit Sensor1 ParkingSpot", "hit Sensor1 Ground", "hit Sensor1 Sensor1", "frames 1");
		Assert.False(Play.find<GameManager>().isCrashed());
	}

	[Fact]
	public void levelIsNotCompletedWhileASensorIsOutAndCompletionOutlastsACrash () {
		// Sensor1 leaves before Sensor4 enters, so all four sensors are never inside together.
		Play.level1("enter Sensor1 ParkingSpot", "enter Sensor2 ParkingSpot", "enter Sensor3 ParkingSpot", "exit Sensor1 ParkingSpot", "enter Sensor4 ParkingSpot");
		GameManager game = Play.find<GameManager>();
		Assert.False(game.isLevelCompleted());
		// Once all four are in, the level completes, and a later wall hit is not counted as a
		// crash.
		Play.lines("enter Sensor1 ParkingSpot", "hit Sensor1 Wall");
		Assert.True(game.isLevelCompleted());
		Assert.False(game.isCrashed());
	}

	[Fact]
	public void crashStopsTheClockAndTheBusAndParkingNoLongerCompletes () {
		Play.level1("hit Sensor1 Wall", "enter Sensor1 ParkingSpot", "enter Sensor2 ParkingSpot", "enter Sensor3 ParkingSpot", "enter Sensor4 ParkingSpot");
		GameManager game = Play.find<GameManager>();
		int timeLeft = game.getTimeLeft();
		Play.lines("hold 1182 635 120", "frames 120");
		Assert.True(game.isCrashed() && !game.isLevelCompleted());
		Assert.Equal(timeLeft, game.getTimeLeft());
		Assert.Equal(new Vector3(0, 0, 0), Play.at("Bus1").position);
	}

	[Fact]
	public void afterTimeUpTheClockStaysAt0AndACrashChangesNothing () {
		// 3660 frames is 61 s, past the limit. runTime stops at 3540 frames, which is 59 s, and a
		// wall hit after time is up sets no crash.
		Play.level1("frames 3660", "hit Sensor1 Wall");
		GameManager game = Play.find<GameManager>();
		Assert.Equal(0, game.getTimeLeft());
		Assert.False(game.isCrashed());
		Assert.Equal(1f / 60 * 3540, Play.field<float>(game, "runTime"), 1);
	}
}
