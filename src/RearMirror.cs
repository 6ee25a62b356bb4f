using UnityEngine;

public class RearMirror : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Height is reset every frame so the mirror stays at y 2.9 whatever moves it.
	   	Vector3 pos = transform.position;
   		pos.y = 2.9f;
   		transform.position = pos;
   		
	}
}
