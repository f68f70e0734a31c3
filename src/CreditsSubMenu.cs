/*
 * Lays out three credit items in the lower half, at 1/12, 3/12 and 5/12 of screen height below
 * center, with labels at three quarters of the width. Tapping this object slides the items to x
 * zero while the classic and arcade groups slide out. Unlike those two groups, it plays no sound.
 */
using UnityEngine;
using System.Collections;

public class CreditsSubMenu : MonoBehaviour {

	public GameObject credits1;
	public GameObject credits2;
	public GameObject credits3;
	public GameObject made_by;
	public GameObject tim_valvanix;
	public GameObject year;
	private ClassicSubMenu classic;
	private ArcadeSubmenu arcade;
	private float original_xPos;

	// Use this for initialization
	void Start () {
		arcade = GameObject.Find ("white").GetComponent<ArcadeSubmenu> ();
		classic = GameObject.Find ("black").GetComponent<ClassicSubMenu> ();
		var bounds = credits1.GetComponent<SpriteRenderer>().bounds;
		// The factor comes from the credits1 sprite and is applied to all three items: screen
		// height over six, over that sprite's rendered height.
		var scale = Globals.screenHeight*1/6/bounds.size.y;
		// The hidden x matches the arcade group's, so both groups rest on the right.
		original_xPos = Globals.screenWidth/2;
		credits1.transform.position = new Vector3(Globals.screenWidth/2,Globals.screenHeight*-1/12,credits1.transform.position.z );
		credits1.transform.localScale = new Vector3(credits1.transform.localScale.x, scale,1);		
		// Each label's y scale is divided by the factor that stretched the items; for example, a
		// label at 1 with a factor of 4 becomes 0.25.
		made_by.transform.localScale = new Vector3(made_by.transform.localScale.x, made_by.transform.localScale.y/scale,1);
		made_by.transform.position = new Vector3(Globals.screenWidth*0.75f,Globals.screenHeight*-1/12,made_by.transform.position.z );
		credits2.transform.position = new Vector3(Globals.screenWidth/2,Globals.screenHeight*-3/12,credits2.transform.position.z );
		credits2.transform.localScale = new Vector3(credits2.transform.localScale.x, scale,1);		
		tim_valvanix.transform.localScale = new Vector3(tim_valvanix.transform.localScale.x, tim_valvanix.transform.localScale.y/scale,1);
		tim_valvanix.transform.position = new Vector3(Globals.screenWidth*0.75f,Globals.screenHeight*-3/12,tim_valvanix.transform.position.z );
		credits3.transform.position = new Vector3(Globals.screenWidth/2,Globals.screenHeight*-5/12,credits3.transform.position.z );
		credits3.transform.localScale = new Vector3(credits3.transform.localScale.x, scale,1);	
		year.transform.localScale = new Vector3(year.transform.localScale.x, year.transform.localScale.y/scale,1);
		year.transform.position = new Vector3(Globals.screenWidth*0.75f,Globals.screenHeight*-5/12,year.transform.position.z );
	}
	
	// Update is called once per frame
	void Update () {
		if (Globals.touch()) {
			Vector2 touchPosition = Globals.getTouchPosition();
			// Compares this collider with the one OverlapPoint reports at the tap.
			if(this.collider2D == Physics2D.OverlapPoint(touchPosition)) {
				StartCoroutine(submenu(true));
				StartCoroutine(classic.submenu(false));
				StartCoroutine(arcade.submenu(false));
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
		// Starts are 0.225 s apart and each move takes 0.3 s; after the last start the coroutine
		// waits once more, with nothing following.
		var wait = time*0.75f;
		iTween.MoveTo(credits1,new Vector3(x, credits1.transform.position.y,credits1.transform.position.z),time);
		yield return new WaitForSeconds(wait);
		iTween.MoveTo(credits2,new Vector3(x,credits2.transform.position.y,credits2.transform.position.z),time);
		yield return new WaitForSeconds(wait);
		iTween.MoveTo(credits3,new Vector3(x,credits3.transform.position.y,credits3.transform.position.z),time);
		yield return new WaitForSeconds(wait);
	}
}
