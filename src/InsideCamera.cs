/*
 * Spawns a copy of insideCam at (0, 1, 0) and makes it the MainCamera-tagged camera, untagging the
 * previous one.
 */
using UnityEngine;

public class InsideCamera : MonoBehaviour {
	public Camera insideCam;

	public virtual void Start () {
		Camera cam = (Camera) Object.Instantiate(insideCam, new Vector3(0, 1, 0), Quaternion.identity);
		Camera mainCam = Camera.main;
		cam.tag = "MainCamera";
		if (mainCam)
			mainCam.tag = "Untagged";
	}
	
	public virtual void Update () {
	}
}
