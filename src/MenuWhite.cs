using UnityEngine;

public class MenuWhite : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Puts the centre on the right screen edge, the same x the arcade buttons rest at.
		transform.position = new Vector3 (Globals.screenWidth/2,transform.position.y,transform.position.z);
	}
}
