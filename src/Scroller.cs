/*
 * Moves this object up by speed units per second while scroll is set; speed is read from
 * GameMode's time in Start.
 */
using UnityEngine;

public class Scroller : MonoBehaviour {

	public bool scroll;
	public float speed;

	void Start() {
		speed = GameObject.Find ("GameMode").GetComponent<GameMode> ().time;
	}
	
	public void startScrolling() {
		scroll = true;
	}

	void Update() {
		if( scroll) {
			transform.position = new Vector3 (transform.position.x, transform.position.y+speed* Time.deltaTime, transform.position.z );
		}
	}

}
