/*
 * Holds screen, grid and tile sizes derived once in Awake from the main orthographic camera. It
 * also provides input helpers that read a tap as a mouse press or the first touch.
 */
using UnityEngine;

public class Globals : MonoBehaviour {

	public static int numOfGrids = 4;
	public static float pixelPerUnit = 100;
	public static float gridHeight;
	public static float gridWidth;
	
	public static float screenHeight;
	public static float screenWidth;

	public static float tileScaleX;
	public static float tileScaleY;

	public GameObject sampleTile;

	void Awake() {
		Camera camera = Camera.main;
		Globals.screenHeight = 2f * camera.orthographicSize;
		Globals.screenWidth = screenHeight * camera.aspect;
		gridHeight = screenHeight / numOfGrids;
		gridWidth = screenWidth / numOfGrids;
		var bounds = sampleTile.GetComponent<SpriteRenderer>().bounds;
		// This scale fits a sprite into one cell of the 4 by 4 grid, shrunk by 1%. For example, a
		// width of 5.6 and a 1-unit sprite give 5.6/4*0.99 ≈ 1.39.
		tileScaleX = screenWidth / bounds.size.x / numOfGrids * 0.99f;
		tileScaleY = screenHeight / bounds.size.y / numOfGrids * 0.99f;
	}

	/// <summary>
	/// Returns true only on the frame a press begins: the first touch in Began phase on Android,
	/// iPhone or WP8, otherwise the left mouse button going down.
	/// </summary>
	public static bool touch() {
		if (Globals.isMobile()) {
			if( Input.touchCount > 0 ) {
				if( Input.GetTouch(0).phase == TouchPhase.Began ) {
					return true;
				}
			}
		} else  if( Input.GetMouseButtonDown(0) ) {
			return true;
		}
		return false;
	}

	public static bool isMobile() {
		return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WP8Player;
	}

	public static Vector2 getTouchPosition() {
		Vector3 world;
		if (!isMobile ()) {
			world = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		} else {
			// This reads touch 0, so on mobile call it only after touch() has returned true.
			world = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
		}
		return new Vector2(world.x, world.y);
	}

	public static void setYPos(GameObject go, float y) {
		go.transform.position = new Vector3 (go.transform.position.x, y, go.transform.position.z);
	}

	public static void setXPos(GameObject go, float x) {
		go.transform.position = new Vector3 (x, go.transform.position.y, go.transform.position.z);
	}
}
