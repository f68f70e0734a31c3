/*
 * Stretches the sprite to the full screen size when fullscreen is set; otherwise gives it the
 * shared tile scale.
 */
using UnityEngine;

public class Resizer : MonoBehaviour {

	public bool fullscreen= true;

	// Use this for initialization
	void Start () {
		if (fullscreen) {
			var bounds = GetComponent<SpriteRenderer>().bounds;
			transform.localScale = new Vector3(Globals.screenWidth/bounds.size.x, Globals.screenHeight/ bounds.size.y,1);	
		} else {
			transform.localScale = new Vector3(Globals.tileScaleX, Globals.tileScaleY,1);	
		}
	}
}
