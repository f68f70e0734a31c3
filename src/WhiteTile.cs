/*
 * Drives one tile in a chain. Only the active tile reacts to touches. A press plays a sound, hands
 * activity to the successor and, if flagged, asks LevelCreator for five more rows. In row-count
 * mode the camera follows via moveRows, while arcade mode relies on the Scroller. An active tile
 * that leaves the view ends the game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WhiteTile : MonoBehaviour {
	
	public AudioClip sound;
	public WhiteTile successor;
	public Camera mainCamera;
	public GameObject gameover;
	public bool is_active;
	private bool createNewTiles;
	private bool firstTile;
	private bool arcade;
	LevelCreator creator;
	bool soundOn;
	// Use this for initialization
	void Start () {
		creator = GameObject.Find ("Scripts").GetComponent<LevelCreator>();
		soundOn = creator.isSoundOn ();
		mainCamera = Camera.main;	
		InvokeRepeating("checkDeletion", 1, 1);
		// A numberOfRows of 0 marks arcade mode, so camera movement is left to the Scroller.
		if (GameObject.Find ("GameMode").GetComponent<GameMode> ().numberOfRows == 0) {
			arcade=true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (is_active && Globals.touch()) {
			
			Vector2 touchPos = Globals.getTouchPosition();
		
			// Only a touch that lands on this tile's own collider counts.
			if (collider2D == Physics2D.OverlapPoint (touchPos)) {
				if(soundOn)
					audio.PlayOneShot(sound);
				if(!arcade)
					tilePressed ();
				else{
					creator.arcadeTilePressed();
					successor.is_active=true;
					is_active=false;
					if(createNewTiles)
						creator.arcadeCreateTiles(5);
					if(firstTile){
						Camera.main.GetComponent<Scroller>().startScrolling();
					}
				}
				// Pressed tiles turn grey in both modes.
				GetComponent<SpriteRenderer> ().color = new Color (0.5f, 0.5f, 0.5f, 1f);
			}
		}
		if (is_active) {
			// Game over once the tile's top edge sinks below the screen's bottom edge, meaning it
			// scrolled away unpressed.
			if (transform.position.y + Globals.gridHeight / 2 < Camera.main.transform.position.y - Globals.screenHeight / 2) {
				Debug.Log ("BLAAAAAAAAAAA");
				is_active = false;
				mainCamera.GetComponent<Scroller> ().scroll = false;
				creator.startTimer=false;
				creator.score.text=string.Empty;
				GetComponent <SpriteRenderer>().color=new Color(0.7f,0.01f,0.01f,1f);
				StartCoroutine(showGameOver());
			}
		}
	}

	public void checkDeletion(){
		// Runs every second from InvokeRepeating and destroys the tile once the camera is more
		// than a screen height above it.
		if (Camera.main.transform.position.y - transform.position.y > Globals.screenHeight) {
			Destroy (this.gameObject);
		}
	}

	private void tilePressed(){
		if(firstTile){
			Debug.Log ("first tile");
			creator.startTimer=true;
		}
		// With no successor this is the last row, so the tile goes inactive, the timer stops and
		// the view moves two rows on.
		if (!successor) {
			is_active = false;
			StartCoroutine(moveRows(2));
			creator.startTimer=false;
			creator.setTime();
		} else {
			successor.is_active = true;
			is_active = false;
			if(createNewTiles)
				creator.createTiles(5);
			StartCoroutine(moveRows(1));
		}
	}



	/// <summary>
	/// With a successor, the camera y goes to that tile's top edge; otherwise it goes numOfRows
	/// grid heights past this tile's top. The move takes 0.2 s per row.
	/// </summary>
	public IEnumerator moveRows(int numOfRows){
		Vector3 cameraPos = mainCamera.transform.position;
		float y=cameraPos.y;
		if (successor) {
			y = successor.gameObject.transform.position.y + Globals.gridHeight / 2;
		} else  {
			y = (gameObject.transform.position.y + Globals.gridHeight / 2) + Globals.gridHeight * numOfRows;
		}
		iTween.MoveTo (mainCamera.gameObject, new Vector3(cameraPos.x, y, cameraPos.z), numOfRows*0.2f); 
		yield return new WaitForSeconds (0.2f);
	}

	public void setIsActive(bool active){
		is_active = active;
	}

	public void createNewTilesWhenPressed(){
		createNewTiles = true;
	}

	public void setFirstTile(){
		firstTile = true;
	}
	public IEnumerator showGameOver(){
		creator.over = true;
		yield return new WaitForSeconds (0.4f);
		// Spawns the game-over object at the camera's x and y, then grows it from zero to its
		// original scale.
		GameObject g = Instantiate (gameover, new Vector3 (Camera.main.transform.position.x, Camera.main.transform.position.y, -1.0f), transform.rotation) as GameObject;
		Vector3 scale = g.transform.localScale;
		g.transform.localScale = new Vector3 (0, 0, 0);
		iTween.ScaleTo (g, scale, 0.4f);
		creator.showRecord();
		if(GameObject.Find ("GameMode").GetComponent<GameMode>().numberOfRows==0){
			GameObject.Find("GameModeText").GetComponent<TextMesh>().text="Arcade";
		}
		yield return new WaitForSeconds (0.2f);
	}
}
