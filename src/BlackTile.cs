/*
 * A tile that ends the run when tapped and removes itself once it is a full screen height below
 * the camera. A tap stops scrolling and the timer and tints the tile red. After a delay it scales
 * in the game-over object and shows the record.
 */
using UnityEngine;
using System.Collections;

public class BlackTile : MonoBehaviour {

	public AudioClip sound;
	public GameObject gameover;
	public LevelCreator creator;

	// Use this for initialization
	void Start () {
		creator = GameObject.Find ("Scripts").GetComponent<LevelCreator> ();
		// Checks run once a second, starting after one second.
		InvokeRepeating ("checkDeletion", 1, 1);
	}

	public void checkDeletion() {
		float diff = Camera.main.transform.position.y - transform.position.y;
		if (diff > Globals.screenHeight) {
			Destroy (gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Globals.touch ()) {
			Vector2 touchPosition = Globals.getTouchPosition();
			// Setting creator.over first keeps a later tap on any black tile from running this
			// again.
			if(this.collider2D == Physics2D.OverlapPoint(touchPosition) && !creator.over) {
				creator.over = true;
				if( creator.isSoundOn() ) {
					audio.PlayOneShot(sound,0.5f);
				}
				Camera.main.GetComponent<Scroller>().scroll = false;
				creator.startTimer = false;
				creator.score.text = string.Empty;
				gameObject.GetComponent<SpriteRenderer>().color = new Color(0.7f,0.01f,0.01f,1f);
				StartCoroutine(showGameOver());
			}
		}
	}

	public IEnumerator showGameOver() {
		yield return new WaitForSeconds (0.4f);
		GameObject g = Instantiate(gameover,new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, -1),transform.rotation) as GameObject;
		var scale = g.transform.localScale;
		g.transform.localScale = new Vector3(0,0,0);
		// The object grows from zero to the prefab's own scale over 0.4 s.
		iTween.ScaleTo (g, scale, 0.4f);
		creator.showRecord();
		var mode =  GameObject.Find("GameMode").GetComponent<GameMode>();
		if( mode.numberOfRows == 0 ) {
			GameObject.Find("GameModeText").GetComponent<TextMesh>().text = "Arcade";
		}
		yield return new WaitForSeconds(0.2f);

	}
}
