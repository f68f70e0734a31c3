using UnityEngine;

/// <summary>
/// Survives scene loads, so it carries the chosen mode from the menu into the game.
/// </summary>
public class GameMode : MonoBehaviour {

	public int numberOfRows;
	private LevelCreator creator;
	public string gameMode;
	public string gameSubMode;
	public float time;
	public bool reversed;
	public bool soundOn;

	// Use this for initialization
	void Awake () {
		// Defaults to 1, so sound stays on until the player turns it off.
		int isSoundOn = PlayerPrefs.GetInt("sound", 1);
		if( isSoundOn == 1) {
			soundOn = true;
		} else {
			soundOn = false;
		}
		numberOfRows = 0;
		time = 0;
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// Start runs once per object, not on each scene load.
	/// </summary>
	void Start() {
		Debug.Log ("start " + numberOfRows + "  time: " + time);
		numberOfRows = 0;
		time = 0;
	}
	
	public void setSound(bool on) {
		soundOn = on;
		if( on ) {
			PlayerPrefs.SetInt("sound", 1);
		} else {
			PlayerPrefs.SetInt("sound", 0);
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// A nonzero numberOfRows selects the fixed-length mode. Otherwise time sets the scroll speed.
	/// Each call first clears the rows, the speed and reversed, so nothing is kept from an earlier
	/// mode and an unknown sub-mode leaves them cleared.
	/// </summary>
	public void init() {
		numberOfRows = 0;
		time = 0;
		reversed = false;
		switch (gameSubMode) {
		case "25" :
			numberOfRows = 25;
			break;
		case "50" :
			numberOfRows = 50;
			break;
		case "Pro" :
			numberOfRows = 100;
			break;
		case "Normal" :
			time = 8;
			break;
		case "Faster" :
			time = 12;
			break;
		case "Fasterer" :
			time = 16;
			break;
		case "Reverse" :
			time = 4;
			reversed = true;
			break;
		}
		Debug.Log (gameSubMode + "  " + numberOfRows);
	}

	public bool isReversed() {
		return reversed;
	}

	/// <summary>
	/// In Classic or Zen, getTime returns 0.
	/// </summary>
	public bool isMoveOnTouch() {
		return gameMode == "Classic" || gameMode == "Zen";
	}

	public float getTime() {
		if (!isMoveOnTouch ()) {
						return time;	
		} 
		return 0f;
	}
}
