using UnityEngine;

/// <summary>
/// Runs a level: the clock, the parking and crash outcome, the chosen bus driven by the pedals,
/// gear and wheel, the two cameras, and the pause while the settings are open.
/// </summary>
public class GameManager : MonoBehaviour {
	public int levelTime = 60;
	/// <summary>
	/// One bus per VehicleSelect entry, in the same order.
	/// </summary>
	public GameObject[] vehicles;
	public Camera[] cameras;

	/// <summary>
	/// Speed in units per second at accel 1, the wheel radius behind the rpm handed to the pedals,
	/// and the degrees the bus turns per unit it moves at full steer.
	/// </summary>
	public float speedPerAccel = 2;
	public float wheelRadius = 0.4f;
	public float turnPerUnit = 30;

	private GameObject bus;
	private ParkingSensor[] sensors;
	private int sensorsInside;
	private float runTime;
	private bool levelCompleted;
	private bool crashed;
	private bool settingsActive;
	private int camType;
	/// <summary>
	/// 1 means forward and 0 means reverse, as Gear.getGear.
	/// </summary>
	private int gear;
	private float steer;
	private float accel;
	private bool brake;
	private Pedals pedals;

	public virtual void Start () {
		gear = 1;
		bus = vehicles[LevelManager.selectedVehicleIndex];
		for (int i = 0; i < vehicles.Length; i++) {
			vehicles[i].SetActive(vehicles[i] == bus);
		}
		sensors = bus.GetComponentsInChildren<ParkingSensor>();
		pedals = (Pedals) FindObjectOfType(typeof(Pedals));
		setCamType(0);
	}

	public virtual void Update () {
		// The outcome and the open settings both stop the clock and the bus.
		if (settingsActive || isLevelOver()) {
			return;
		}
		if (!isFreeDriving()) {
			runTime += Time.deltaTime;
		}

		float speed = brake ? 0 : accel * speedPerAccel;
		float distance = speed * Time.deltaTime;
		// Turning follows the distance moved, so in reverse the bus turns the other way.
		Quaternion rotation = bus.transform.rotation;
		Vector3 angles = rotation.eulerAngles;
		angles.y += steer * turnPerUnit * distance;
		rotation.eulerAngles = angles;
		bus.transform.rotation = rotation;
		bus.transform.position = bus.transform.position + bus.transform.forward * distance;

		// Signed turns per minute of a wheel rolling at this speed.
		pedals.setRpm(speed * 60 / (2 * Mathf.PI * wheelRadius));
	}

	private bool isLevelOver () {
		return levelCompleted || crashed || getTimeLeft() <= 0;
	}

	/// <summary>
	/// Whole seconds left, e.g. 59 for the whole second after the start; never below 0.
	/// </summary>
	public virtual int getTimeLeft () {
		int timeLeft = (int)(levelTime - runTime);
		return timeLeft < 0 ? 0 : timeLeft;
	}

	public virtual int getLevelTime () {
		return levelTime;
	}

	public virtual bool isFreeDriving () {
		return Application.loadedLevelName == "FreeDriving";
	}

	public virtual bool isLevelCompleted () {
		return levelCompleted;
	}

	public virtual bool isCrashed () {
		return crashed;
	}

	public virtual void crash () {
		if (!isLevelOver()) {
			crashed = true;
		}
	}

	/// <summary>
	/// The level is completed when every sensor of the bus is inside the spot at once.
	/// </summary>
	public virtual void parkingSpotEnter () {
		sensorsInside++;
		if (sensorsInside == sensors.Length && !isLevelOver()) {
			levelCompleted = true;
		}
	}

	public virtual void parkingSpotExit () {
		sensorsInside--;
	}

	public virtual void gearForward () {
		gear = 1;
	}

	public virtual void gearBackward () {
		gear = 0;
	}

	public virtual void setSteer (float fsteer) {
		steer = fsteer;
	}

	public virtual void setAccel (float faccel) {
		accel = faccel;
	}

	public virtual void setBrake (bool bbrake) {
		brake = bbrake;
	}

	public virtual int getCamType () {
		return camType;
	}

	/// <summary>
	/// Enables only the camera at index type, so Camera.main follows it.
	/// </summary>
	public virtual void setCamType (int type) {
		camType = type;
		for (int i = 0; i < cameras.Length; i++) {
			cameras[i].enabled = i == type;
		}
	}

	public virtual void setSettingsActive (bool active) {
		settingsActive = active;
	}
}
