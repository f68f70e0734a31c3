using UnityEngine;

/// <summary>
/// Tapping returns to the menu scene.
/// </summary>
public class LoadMenu : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		if (Globals.touch ()) {
			Vector2 touchPosition = Globals.getTouchPosition();
			if(this.collider2D == Physics2D.OverlapPoint(touchPosition)) {
				Application.LoadLevel("menu");
			}
		}
	}
}
