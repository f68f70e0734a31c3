using UnityEngine;

public class ModeSetter : MonoBehaviour {

	public string gameSubMode;
	private GameMode mode;

	// Use this for initialization
	void Start () {
		mode = GameObject.Find ("GameMode").GetComponent<GameMode> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (Globals.touch ()) {
			Vector2 touchPosition = Globals.getTouchPosition();
			if(this.collider2D == Physics2D.OverlapPoint(touchPosition)) {
				// The sub-mode is set before init reads it. init runs before the load so GameMode
				// carries the settings into the game scene.
				mode.gameSubMode = gameSubMode;
				mode.init();
				Application.LoadLevel("game");
			}
		}
	}
}
