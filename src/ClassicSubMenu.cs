/*
 * Left-side counterpart of the arcade group: three classic-mode items at negative x in the upper
 * half. They slide to x zero when this object is tapped, while the arcade and credits groups are
 * told to slide out. Start finds the other two groups by object name, so those objects must exist
 * in the scene.
 */
using UnityEngine;
using System.Collections;

public class ClassicSubMenu : MonoBehaviour {

	public AudioClip sound;
	public GameObject twentyfive;
	public GameObject fifty;
	public GameObject hundred;
	public GameObject twentyfive_text;
	public GameObject fifty_text;
	public GameObject hundred_text;
	private ArcadeSubmenu arcade;
	private CreditsSubMenu credits;
	private float original_xPos;
	private GameMode mode;
	
	// Use this for initialization
	void Start () {
		mode = GameObject.Find ("GameMode").GetComponent<GameMode> ();
		arcade = GameObject.Find ("white").GetComponent<ArcadeSubmenu> ();
		credits = GameObject.Find ("black_bottom").GetComponent<CreditsSubMenu> ();
		var bounds = fifty.GetComponent<SpriteRenderer>().bounds;
		// The factor is screen height over six, divided by the fifty item's rendered height, and
		// it is applied to all three items; for example, 10/6/0.5 ≈ 3.33.
		var scale = Globals.screenHeight*1/6/bounds.size.y;
		// The hidden x is minus half the width, so items rest on the left and labels at minus
		// three quarters of the width.
		original_xPos = -Globals.screenWidth/2;
		
		twentyfive.transform.position = new Vector3(-Globals.screenWidth/2,Globals.screenHeight*5/12,twentyfive.transform.position.z );
		twentyfive.transform.localScale = new Vector3(twentyfive.transform.localScale.x, scale,1);		
		twentyfive_text.transform.localScale = new Vector3(twentyfive_text.transform.localScale.x, twentyfive_text.transform.localScale.y/scale,1);
		twentyfive_text.transform.position = new Vector3(-Globals.screenWidth*0.75f,Globals.screenHeight*5/12,twentyfive_text.transform.position.z );
		
		fifty.transform.position = new Vector3(-Globals.screenWidth/2,Globals.screenHeight*3/12,fifty.transform.position.z );
		fifty.transform.localScale = new Vector3(fifty.transform.localScale.x, scale,1);		
		fifty_text.transform.localScale = new Vector3(fifty_text.transform.localScale.x, fifty_text.transform.localScale.y/scale,1);
		fifty_text.transform.position = new Vector3(-Globals.screenWidth*0.75f,Globals.screenHeight*3/12,fifty_text.transform.position.z );
		
		hundred.transform.position = new Vector3(-Globals.screenWidth/2,Globals.screenHeight*1/12,hundred.transform.position.z );
		hundred.transform.localScale = new Vector3(hundred.transform.localScale.x, scale,1);		
		hundred_text.transform.localScale = new Vector3(hundred_text.transform.localScale.x, hundred_text.transform.localScale.y/scale,1);
		hundred_text.transform.position = new Vector3(-Globals.screenWidth*0.75f,Globals.screenHeight*1/12,hundred_text.transform.position.z );
	}
	
	// Update is called once per frame
	void Update () {
		if (Globals.touch()) {
			Vector2 touchPosition = Globals.getTouchPosition();
			// A tap counts only if the single collider OverlapPoint finds is this one.
			if(this.collider2D == Physics2D.OverlapPoint(touchPosition)) {
				if( mode.soundOn ) {
					audio.PlayOneShot(sound);
				}
				StartCoroutine(submenu(true));
				// These coroutines run on this component, so they stop if this object is disabled.
				StartCoroutine(arcade.submenu(false));
				StartCoroutine(credits.submenu(false));
			}
		}
	}
	
	public IEnumerator submenu(bool show) {
		float x = 0f;
		if (!show) {
			x = original_xPos;
		}
		var time = 0.3f;
		// Moves of 0.3 s started 0.225 s apart overlap, and the whole slide ends 0.75 s after the
		// call.
		var wait = time*0.75f;
		iTween.MoveTo(twentyfive,new Vector3(x, twentyfive.transform.position.y,twentyfive.transform.position.z),time);
		yield return new WaitForSeconds(wait);
		iTween.MoveTo(fifty,new Vector3(x,fifty.transform.position.y,fifty.transform.position.z),time);
		yield return new WaitForSeconds(wait);
		iTween.MoveTo(hundred,new Vector3(x,hundred.transform.position.y,hundred.transform.position.z),time);
		yield return new WaitForSeconds(wait);
	}
}
