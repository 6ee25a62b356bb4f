using UnityEngine;

public class InsideCamera : MonoBehaviour {
	public Camera insideCam;

	public virtual void Start () {
		Object.Instantiate(insideCam, new Vector3(0, 1, 0), Quaternion.identity);
		// Camera.main is read before retagging so the previous main camera can be untagged.
		Camera mainCam = Camera.main;
		insideCam.tag = "MainCamera";
		mainCam.tag = string.Empty;
	}
	
	public virtual void Update () {
	}
}
