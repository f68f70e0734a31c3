/*
 * Moves the object a quarter screen width left or right of x zero, depending on left.
 */
using UnityEngine;

public class CenterText : MonoBehaviour {

	public bool left;

	// Use this for initialization
	void Start () {
		float x = 0;
		if (left) {
			x = -Globals.screenWidth/4;
		} else {
			x = Globals.screenWidth/4;
		}
		transform.position = new Vector3 (x,transform.position.y ,transform.position.z );
	}
	
}
