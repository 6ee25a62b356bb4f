using UnityEngine;

/// <summary>
/// The game's scenes, built in code from its classes, numbered as the scripts load them. The art
/// is blank: an empty texture for the wheel, and no skins.
/// </summary>
public static class Scenes {
	public static int busCount = 3;

	public static void register () {
		Engine.scenes.Clear();
		Engine.addScene("MainMenu", mainMenu);
		Engine.addScene("VehicleSelect", vehicleSelect);
		Engine.addScene("LevelMenu", () => add<LevelMenu>("LevelMenu"));
		Engine.addScene("FreeDriving", level);
		for (int i = 1; i <= 22; i++) {
			Engine.addScene("Level" + i, level);
		}
	}

	static T add<T> (string name, string tag = "Untagged") where T : Component, new() {
		return new GameObject(name) { tag = tag }.AddComponent<T>();
	}

	static void mainMenu () {
		add<MainMenu>("MainMenu").gameObject.AddComponent<LevelManager>();
		add<Appnext>("Appnext");
	}

	static void vehicleSelect () {
		add<Camera>("Main Camera", "MainCamera").transform.position = new Vector3(0, 2, -10);
		GameObject[] buses = new GameObject[busCount];
		for (int i = 0; i < busCount; i++) {
			buses[i] = add<RotateVehicleAnimation>("Bus" + (i + 1)).gameObject;
		}
		add<VehicleSelect>("VehicleSelect").vehicles = buses;
	}

	// FreeDriving and every level: the chosen bus starts at the origin facing +z, the parking
	// spot 20 units ahead.
	static void level () {
		GameManager game = add<GameManager>("GameManager", "GameManager");
		game.gameObject.AddComponent<InGameGUI>();

		Pedals pedals = add<Pedals>("Controls");
		Gear gear = pedals.gameObject.AddComponent<Gear>();
		pedals.gasPedal = corner("GasPedal", new Rect(-110, 30, 90, 180));
		pedals.brakePedal = corner("BrakePedal", new Rect(-230, 50, 125, 125));
		gear.gearForward = corner("GearForward", new Rect(-100, 220, 80, 135));
		gear.gearBackward = corner("GearBackward", new Rect(-100, 220, 80, 135));

		SteeringWheel wheel = add<SteeringWheel>("SteeringWheel", "SteeringWheel");
		wheel.ScreenpointToAlign = AlignmentScreenpoint.BottomLeft;
		wheel.texture = new Texture2D();

		game.vehicles = new GameObject[busCount];
		for (int i = 0; i < busCount; i++) {
			game.vehicles[i] = new GameObject("Bus" + (i + 1));
			for (int j = 1; j <= 4; j++) {
				ParkingSensor sensor = add<ParkingSensor>("Sensor" + j);
				sensor.gameObject.AddComponent<Collider>();
				sensor.transform.parent = game.vehicles[i].transform;
			}
		}
		add<Collider>("ParkingSpot", "ParkingSpot").transform.position = new Vector3(0, 0, 20);
		add<Collider>("Ground", "Ground");
		add<Collider>("Wall").transform.position = new Vector3(10, 0, 10);
		game.cameras = new Camera[] { add<Camera>("Camera1", "MainCamera"), add<Camera>("Camera2", "MainCamera") };
		add<RearMirror>("RearMirror").transform.position = new Vector3(0, 3, 1);
	}

	// A control texture at the bottom-right corner of the screen.
	static GUITexture corner (string name, Rect inset) {
		GUITexture texture = add<GUITexture>(name);
		texture.transform.position = new Vector3(1, 0, 0);
		texture.pixelInset = inset;
		return texture;
	}
}
