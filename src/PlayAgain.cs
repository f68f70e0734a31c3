using UnityEngine;

/// <summary>
/// Reloads the game scene. GameMode keeps its settings, so the same mode runs again.
/// </summary>
public class PlayAgain : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		if (Globals.touch ()) {
			Vector2 touchPosition = Globals.getTouchPosition();
			if(this.collider2D == Physics2D.OverlapPoint(touchPosition)) {
				Application.LoadLevel("game");
			}
		}
	}
}
