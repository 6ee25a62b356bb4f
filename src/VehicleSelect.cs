/*
 * Runs a bus selection screen: vehicles sit in a row along x, the chosen one eases in front of the
 * main camera, and buttons step through the row, then store the choice in LevelManager and load
 * another scene. Start lays out the row, Update animates it each frame, and OnGUI changes the two
 * indexes that updateVehiclePosition reads. vehicles needs at least one entry, since index 0 is
 * used unguarded.
 */
using System;
using UnityEngine;

[System.Serializable]
public class VehicleSelect : MonoBehaviour {
	public GameObject[] vehicles;
	
	public GUISkin nextButtonSkin;
	public GUISkin previousButtonSkin;
	public GUISkin acceptButtonSkin;
	public GUISkin titleSkin;
	public GUISkin pocketChangeSkin;
	
	/// <summary>
	/// The other vehicles slide only while these two differ; a reset makes both 0.
	/// </summary>
	private int currentVehicleIndex;
	private int previousVehicleIndex;
	
	private GameObject currentVehicle;
	private GameObject previousVehicle;
	
	/// <summary>
	/// Earliest Time.time at which a next or previous press is accepted; starting at 0 lets the
	/// first press through.
	/// </summary>
	private float vehicleSelectTime;

	/// <summary>
	/// The GUI is laid out for 1280 by 800 and scaled to the real screen in OnGUI.
	/// </summary>
	private float nativeWidth = 1280.0F;
	private float nativeHeight = 800.0F;

	public virtual void Start () {
		vehicleSelectTime = 0;		
		resetVehiclePositions();
		
		// Only x jumps to the camera here; y and z then ease in through Update.
		Vector3 pos = currentVehicle.transform.position;
		pos.x = Camera.main.transform.position.x;
		currentVehicle.transform.position = pos;
		HeyzapAds.start(HeyzapAds.FLAG_NO_OPTIONS);
		
	}

	public virtual void OnApplicationPause (bool pauseStatus) {
		LevelManager.showLeadBoltAudioAd();
	}
	/// <summary>
	/// Keeps vehicle 0 in place and puts each other vehicle at world x 30*(i+1): vehicle 1 at 60,
	/// vehicle 2 at 90, since the current index is 0.
	/// </summary>
	public virtual void resetVehiclePositions() {
		currentVehicleIndex = 0;
		previousVehicleIndex = 0;
		
		currentVehicle = vehicles[currentVehicleIndex];
		previousVehicle = vehicles[previousVehicleIndex];
		
		for(int i = 0; i < vehicles.Length; i++) {
			//dont move the first vehicle
			if (i == currentVehicleIndex) {
				continue;
			}
			
			GameObject vehicle = vehicles[i];
			
			if(i < currentVehicleIndex) {
				Vector3 vPos = vehicle.transform.position;
				vPos.x = -30 * (i + 1);
				vehicle.transform.position = vPos;
			}
			else if (i > currentVehicleIndex) {
				Vector3 vPos = vehicle.transform.position;
				vPos.x = 30 * (i + 1);
				vehicle.transform.position = vPos;
			}
		}
	}
	
	public virtual void updateVehiclePosition () {
		if(currentVehicle.transform.position.x != Camera.main.transform.position.x) {
			// Mathf.Lerp clamps its factor, so each frame closes 4*deltaTime of the gap, about 7%
			// at 60 fps, and a frame over 0.25 s snaps to the target.
			float newX = Mathf.Lerp(currentVehicle.transform.position.x,
				Camera.main.transform.position.x, 
				4 * Time.deltaTime);
			
			Vector3 position = currentVehicle.transform.position;
			position.x = newX;
			currentVehicle.transform.position = position;
		}
		// The target is one unit below the camera and ten units ahead along z.
		if(currentVehicle.transform.position.y != Camera.main.transform.position.y-1) {
			float newY = Mathf.Lerp(currentVehicle.transform.position.y,
			                        Camera.main.transform.position.y-1,
			                        4 * Time.deltaTime);
			
			Vector3 position = currentVehicle.transform.position;
			position.y = newY;
			currentVehicle.transform.position = position;
		}
		if(currentVehicle.transform.position.z != Camera.main.transform.position.z+10) {
			float newZ = Mathf.Lerp(currentVehicle.transform.position.z,
				                        Camera.main.transform.position.z+10,
				                        4 * Time.deltaTime);
			
			Vector3 position = currentVehicle.transform.position;
			position.z = newZ;
			currentVehicle.transform.position = position;
		}

		// Before any press, or after a reset, nothing else moves.
		if (previousVehicleIndex == currentVehicleIndex) {
			return;
		}
		
		for(int i = 0; i < vehicles.Length; i++) {
			//dont move the current vehicle
			if (i == currentVehicleIndex) {
				continue;
			}
			
			GameObject vehicle = vehicles[i];
			
			// Higher indexes slide to the camera's right and lower ones to its left, at
			// 0.5*deltaTime, slower than the selected vehicle.
			if(i > currentVehicleIndex) {
				if (vehicle.transform.position.x != Camera.main.transform.position.x + 30*(i + 1)) {
					float newX = Mathf.Lerp(vehicle.transform.position.x,
					                        Camera.main.transform.position.x + 30*(i + 1), 
					                        0.5f * Time.deltaTime);
					
					Vector3 position = vehicle.transform.position;
					position.x = newX;
					vehicle.transform.position = position;
				}
			}
			else {
				if (vehicle.transform.position.x != Camera.main.transform.position.x - 30*(i + 1)) {
					float newX = Mathf.Lerp(vehicle.transform.position.x,
					                        Camera.main.transform.position.x - 30*(i + 1), 
					                        0.5f * Time.deltaTime);
					
					Vector3 position = vehicle.transform.position;
					position.x = newX;
					vehicle.transform.position = position;
				}
			}
		}		
		
	}
	
	public virtual void Update () {
		updateVehiclePosition();
	}
	
	public virtual void OnGUI() {
		float scaleX = Screen.width/nativeWidth;
		float scaleY = Screen.height/nativeHeight;
		
		// On 1920 by 1200 the scale is 1.5, so the next button at x 1215 draws at 1822.
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (scaleX, scaleY, 1)); 
		
		GUI.skin = nextButtonSkin;
		if(GUI.Button( new Rect(nativeWidth - 65, nativeHeight / 2 - 30, 60, 60), "")) {
			
			// A one-second cooldown between accepted presses.
			if(vehicleSelectTime <= Time.time) {
				previousVehicleIndex = currentVehicleIndex;
				currentVehicleIndex++;
				
				// Past the last vehicle, resetVehiclePositions then sets both indexes to 0, so the
				// row is laid out again instead of sliding.
				if(currentVehicleIndex >= vehicles.Length) {
					currentVehicleIndex = 0;
					previousVehicleIndex = vehicles.Length - 1;
					resetVehiclePositions();
				}
				
				previousVehicle = vehicles[previousVehicleIndex];
				currentVehicle = vehicles[currentVehicleIndex];
				
				vehicleSelectTime = Time.time + 1.0f;
			}
		}
		
		GUI.skin = previousButtonSkin;
		if(GUI.Button (new Rect (5, nativeHeight / 2 - 30, 60, 60), "")) {
			if(vehicleSelectTime <= Time.time) {
				previousVehicleIndex = currentVehicleIndex;
				currentVehicleIndex--;
				
				// From index 0 a press gives -1, and the reset brings it back to 0 rather than
				// wrapping to the last vehicle.
				if(currentVehicleIndex < 0)
					resetVehiclePositions();
				
				previousVehicle = vehicles[previousVehicleIndex];
				currentVehicle = vehicles[currentVehicleIndex];
				
				vehicleSelectTime = Time.time + 1.0f;
			}
		}
		
		GUI.skin = titleSkin;
		// Checks the real pixel width, not the scaled layout.
		if(Screen.width > 480) {
			GUI.Label(new Rect(nativeWidth / 2 - 125, 10, 250, 60), "Select Bus");
		}
		
		GUI.skin = acceptButtonSkin;
		if(GUI.Button(new Rect(nativeWidth / 2 - 200, nativeHeight - 130, 180, 65), "Accept")) {
			LevelManager.selectedVehicleIndex = currentVehicleIndex;
			LevelManager.selectedVehicle = currentVehicle;
			Application.LoadLevel("LevelMenu");
		}
		if(GUI.Button(new Rect(nativeWidth / 2 + 20, nativeHeight - 130, 180, 65), "Back")) {
			Application.LoadLevel ("MainMenu");
		}
		
		if(Input.GetKeyDown(KeyCode.Escape)) {
			Application.LoadLevel ("MainMenu");
		}
	}
}
