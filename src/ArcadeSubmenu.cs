/*
 * Lays out three arcade menu items in the upper half of the screen and slides them in or out. A
 * tap on this object slides its own items in and makes the classic and credits groups slide theirs
 * back out; Start finds those two groups by object name.
 */
using UnityEngine;
using System.Collections;

public class ArcadeSubmenu : MonoBehaviour {

	public AudioClip sound;
	public GameObject normal;
	public GameObject faster;
	public GameObject reverse;
	public GameObject normal_text;
	public GameObject faster_text;
	public GameObject reverse_text;
	private ClassicSubMenu classic;
	private CreditsSubMenu credits;
	private float original_xPos;
	private GameMode mode;

	// Use this for initialization
	void Start () {
		mode = GameObject.Find ("GameMode").GetComponent<GameMode> ();
		classic = GameObject.Find ("black").GetComponent<ClassicSubMenu> ();
		credits = GameObject.Find ("black_bottom").GetComponent<CreditsSubMenu> ();
		var bounds = normal.GetComponent<SpriteRenderer>().bounds;
		// The y scale factor is screen height over six, divided by the sprite's rendered height.
		// For example, a height of 10 and a 0.5 tall sprite give 10/6/0.5 ≈ 3.33.
		var scale = Globals.screenHeight*1/6/bounds.size.y;
		// This is the resting x when hidden: submenu(false) slides items back here, while showing
		// moves them to x zero.
		original_xPos = Globals.screenWidth/2;

		// Items sit at 5/12, 3/12 and 1/12 of screen height at x equal to half the width, with
		// labels at three quarters of the width.
		normal.transform.position = new Vector3(Globals.screenWidth/2,Globals.screenHeight*5/12,normal.transform.position.z );
		normal.transform.localScale = new Vector3(normal.transform.localScale.x, scale,1);		
		normal_text.transform.localScale = new Vector3(normal_text.transform.localScale.x, normal_text.transform.localScale.y/scale,1);
		normal_text.transform.position = new Vector3(Globals.screenWidth*0.75f,Globals.screenHeight*5/12,normal_text.transform.position.z );
		
		faster.transform.position = new Vector3(Globals.screenWidth/2,Globals.screenHeight*3/12,faster.transform.position.z );
		faster.transform.localScale = new Vector3(faster.transform.localScale.x, scale,1);		
		faster_text.transform.localScale = new Vector3(faster_text.transform.localScale.x, faster_text.transform.localScale.y/scale,1);
		faster_text.transform.position = new Vector3(Globals.screenWidth*0.75f,Globals.screenHeight*3/12,faster_text.transform.position.z );

		reverse.transform.position = new Vector3(Globals.screenWidth/2,Globals.screenHeight*1/12,reverse.transform.position.z );
		reverse.transform.localScale = new Vector3(reverse.transform.localScale.x, scale,1);		
		reverse_text.transform.localScale = new Vector3(reverse_text.transform.localScale.x, reverse_text.transform.localScale.y/scale,1);
		reverse_text.transform.position = new Vector3(Globals.screenWidth*0.75f,Globals.screenHeight*1/12,reverse_text.transform.position.z );
	}
	
	// Update is called once per frame
	void Update () {
		if (Globals.touch()) {
			Vector2 touchPosition = Globals.getTouchPosition();
			// OverlapPoint reports one collider at the point, so a tap counts only when that
			// collider is this one.
			if(this.collider2D == Physics2D.OverlapPoint(touchPosition)) {
				if( mode.soundOn ) {
					audio.PlayOneShot(sound);
				}
				StartCoroutine(submenu(true));
				StartCoroutine(classic.submenu(false));
				StartCoroutine(credits.submenu(false));
			}
		}
	}

	public IEnumerator submenu(bool show) {
		Debug.Log (show);
		float x = 0f;
		if (!show) {
			x = original_xPos;
		}
		Debug.Log (x);
		var time = 0.3f;
		// Each move lasts 0.3 s and the next starts 0.225 s later, so the moves overlap; the third
		// begins at 0.45 s and ends at 0.75 s.
		var wait = time*0.75f;
		iTween.MoveTo(normal,new Vector3(x, normal.transform.position.y,normal.transform.position.z),time);
		yield return new WaitForSeconds(wait);
		iTween.MoveTo(faster,new Vector3(x,faster.transform.position.y,faster.transform.position.z),time);
		yield return new WaitForSeconds(wait);
		iTween.MoveTo(reverse,new Vector3(x,reverse.transform.position.y,reverse.transform.position.z),time);
		yield return new WaitForSeconds(wait);
	}
}
