/*
 * Toggles sound when its collider is touched, passes the new value to GameMode, and shows balken
 * only while sound is off.
 */
using UnityEngine;

public class SoundSubmenu : MonoBehaviour {

	private GameMode mode;
	private bool sound;
	public SpriteRenderer balken;
	void Start () {
		mode = GameObject.Find ("GameMode").GetComponent<GameMode> (); 
		// A missing preference counts as 1, so sound starts on.
		int s = PlayerPrefs.GetInt ("sound", 1);
		if (s == 1) {
			sound = true;
		} else {
			sound = false;		
		}
		balken.enabled = (!sound);
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Globals.touch ()) { 
			Vector2 touchPos = Globals.getTouchPosition ();
		
			if (collider2D == Physics2D.OverlapPoint (touchPos)) {
				sound = !sound;
				mode.setSound(sound);
				balken.enabled = (!sound);
			}
		}
	}
}
