/*
 * Builds the board in batches of rows, each row having four tiles with one white tile at a random
 * column and black tiles elsewhere. White tiles are linked into a successor chain. A row count of
 * zero from GameMode means arcade, built endlessly; otherwise rows count down to a finish marker.
 * The class also runs the timer and saves records in PlayerPrefs.
 */
using UnityEngine;

public class LevelCreator : MonoBehaviour {

	public GameObject whiteTile;
	public GameObject blackTile;
	private GameObject lastCreatedWhiteTile;
	public GameObject finish;
	public bool over;
	private bool firstWhiteTile;
	private float lastYPos;
	private GameMode mode;
	private int rows;
	private bool first;
	public bool startTimer;
	public float time ;
	public GameObject scoreText;
	public TextMesh score; 
	public GameObject startText;
	private int arcadeScore;

	// Use this for initialization
	void Start () {
		over = false;
		score = scoreText.GetComponent<TextMesh>();
		startTimer = false;
		time = 0;
		first = true;
		mode = GameObject.Find("GameMode").GetComponent<GameMode>(); 
		firstWhiteTile = true;
		rows = mode.numberOfRows;
		if (rows == 0) {
			arcadeCreateTiles(5);
				} else {
						createTiles (5);
		}
	}

	public void arcadeCreateTiles(int r = 5) {
		Vector3 cameraPos = Camera.main.transform.position;
		float firstHeight = 0;
		// The first batch starts from the bottom cell's center; later batches continue from
		// lastYPos, the y of the last tile placed.
		if (cameraPos.y == 0) {
						firstHeight = Globals.gridHeight / 2 - Globals.screenHeight / 2;
				} else {
						firstHeight = lastYPos;
				}
		for (int i = 0; i < r; i++) {
			int whitePos = Random.Range(0,Globals.numOfGrids);
			for( int j = 0; j  < Globals.numOfGrids; j++) {
				// Column centers: with width 4, x is -1.5, -0.5, 0.5 and 1.5, and row i sits i+1
				// cells above the start. The test i==r-4 flags the second row when r is 5.
				createTile(new Vector3(Globals.gridWidth/2+ j *Globals.gridWidth- Globals.screenWidth/2,firstHeight+ Globals.gridHeight + i* Globals.gridHeight,0 ),j==whitePos,i==r-4 );
			}
		}
	}

	public void createTiles(int r = 5) {
		// Rows are subtracted before building: 25 goes to 20, 15, 10, 5 and 0, so the fifth batch
		// builds and shows the finish, and later calls build nothing.
		this.rows -= r;
		if (this.rows >= 0) {
			Vector3 cameraPos = Camera.main.transform.position;
			float firstHeight = 0;
			if (cameraPos.y == 0) {
				firstHeight = Globals.gridHeight / 2 - Globals.screenHeight / 2;
			} else {
				firstHeight = lastYPos;
			}
			for (int i = 0; i < r; i++) {
				int whitePos = Random.Range (0, Globals.numOfGrids);
				for (int j = 0; j  < Globals.numOfGrids; j++) {
					createTile (new Vector3 (Globals.gridWidth / 2 + j * Globals.gridWidth - Globals.screenWidth / 2, firstHeight + Globals.gridHeight + i * Globals.gridHeight, 0), j == whitePos, i == r - 4);
				}
			}
			if( this.rows <= 0 ) {
				ShowFinish();
			}
		}
	}

	private void createTile(Vector3 position, bool isWhite, bool createNewTiles = false) {
		lastYPos = position.y;
		GameObject g;
		if (isWhite ) {
			g = Instantiate(whiteTile,position,transform.rotation) as GameObject;
			// Both first and firstWhiteTile start true, so the first white tile gets the start
			// text, first-tile status and activation.
			if( first ) {
				first = false;
				startText.transform.position = new Vector3(g.transform.position.x,g.transform.position.y,-1);
				g.GetComponent<WhiteTile>().setFirstTile();
			}
			// Links carry across batches because lastCreatedWhiteTile persists between calls.
			if( lastCreatedWhiteTile ) {
				lastCreatedWhiteTile.GetComponent<WhiteTile>().successor = g.GetComponent<WhiteTile>();
			}
			lastCreatedWhiteTile = g;
			if( firstWhiteTile ) {
				firstWhiteTile = false;
				g.GetComponent<WhiteTile>().setIsActive(true);
			}
			if( createNewTiles) {
				g.GetComponent<WhiteTile>().createNewTilesWhenPressed();
			}
		} else {
			g = Instantiate(blackTile, position,transform.rotation) as GameObject;
		} 
		g.transform.localScale = new Vector3 (Globals.tileScaleX, Globals.tileScaleY, 1);
	}

	public void setTime() {
		score.text = string.Empty;
		GameObject.Find ("TimeText").GetComponent<TextMesh> ().text = time.ToString ("F3")+"\"";
		float currentRecord = PlayerPrefs.GetFloat ("Score" + mode.numberOfRows);
		// The lower time wins, and a stored 0, as when the key is missing, counts as no record.
		// The key is Score plus the row count, for example Score25.
		if (time < currentRecord || currentRecord.Equals (0f)) {
			currentRecord = time;
			PlayerPrefs.SetFloat("Score" + mode.numberOfRows, time);	
			PlayerPrefs.Save();
				}
		GameObject.Find("RecordText").GetComponent<TextMesh>().text = "Record: "+currentRecord.ToString("F3")+"\"";
	}

	public void showRecord() {
		if (mode.numberOfRows == 0) {
			GameObject.Find("GameOverText").GetComponent<TextMesh>().text = arcadeScore.ToString();
			// Arcade records are keyed by speed, for example Score8, and the higher score wins.
			float currentRecord = PlayerPrefs.GetInt ("Score" + mode.time);
			if (arcadeScore > currentRecord || currentRecord.Equals (0f)) {
				currentRecord = arcadeScore;
				PlayerPrefs.SetInt("Score" + mode.time, arcadeScore);	
				PlayerPrefs.Save();
			}
			GameObject.Find ("RecordText").GetComponent<TextMesh> ().text = "Record: " + currentRecord.ToString ();
		} else {
			float currentRecord = PlayerPrefs.GetFloat ("Score" + mode.numberOfRows);
			GameObject.Find("RecordText").GetComponent<TextMesh>().text = "Record: "+currentRecord.ToString("F3")+"\"";
					}
	}

	public void ShowFinish() {
		// The finish is placed 2.5 cells above the last row.
		Instantiate (finish, new Vector3(0,lastYPos +Globals.gridHeight*2.5f,0), transform.rotation);
	}
	
	// Update is called once per frame
	void Update () {
		if (startTimer) {
			Debug.Log (time);
			time += Time.deltaTime;
			score.text = time.ToString("F3")+"\"";
		}
	}

	public void arcadeTilePressed() {
		// Recenters the score at x zero with a top-center anchor before showing the count.
		score.anchor = TextAnchor.UpperCenter;
		score.gameObject.transform.position = new Vector3 (0,score.gameObject.transform.position.y,score.gameObject.transform.position.z);
		arcadeScore ++;
		score.text = arcadeScore.ToString ();
	}

	public bool isSoundOn() {
		return mode.soundOn;
	}


}
