using UnityEngine;

public class RotateVehicleAnimation : MonoBehaviour {

	/// <summary>
	/// Degrees per frame at 60 fps; 0.5 gives 30 degrees per second.
	/// </summary>
	public float rotateSpeed = 0.5f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Time.deltaTime*60 keeps the spin rate independent of frame rate.
		float yRotation = transform.rotation.eulerAngles.y + rotateSpeed*Time.deltaTime*60;
	   	Quaternion localRotation = transform.rotation;
   		Vector3 angles = localRotation.eulerAngles;
   		angles.y = yRotation;
   		localRotation.eulerAngles = angles;
   		transform.rotation = localRotation;
	}
}
