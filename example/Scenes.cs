// The contents of the scenes "menu", "game" and "sample", built in code in place of Unity's scene
// files: only the objects, names and fields that the scripts find or use. Art is a blank placeholder:
// a sprite is a size and a colour, a sound a named clip. Scripts place what they place; the rest is
// placed here so that every panel and every shown button or tile can be tapped where it shows.
using UnityEngine;

public static class Scenes {

	// Orthographic size 5 on a 540 × 960 screen: a 10 × 5.625 view.
	const float H = 10, W = H * 540 / 960;
	static readonly Color Black = new Color (0, 0, 0, 1), White = new Color (1, 1, 1, 1), Grey = new Color (0.3f, 0.3f, 0.3f, 1);

	public static void Register () {
		PlayerLoop.scenes["menu"] = Menu;
		PlayerLoop.scenes["game"] = Game;
		PlayerLoop.scenes["sample"] = Sample;
	}

	static void Menu () {
		MakeCamera ();
		var tile = PlayerLoop.Prefab ("tile");
		Sprite (tile, 1, 1, White);
		Make ("Globals", 0, 0, 0).AddComponent<Globals> ().sampleTile = tile;
		Make ("GameMode", 0, 0, 0).AddComponent<GameMode> ();
		Sprite (Make ("background", 0, 0, 1), 1, 1, Grey).gameObject.AddComponent<Resizer> ();

		var classic = Panel (Make ("black", -W / 2, H / 4, -1), Black).AddComponent<ClassicSubMenu> ();
		classic.sound = Clip ("menu");
		classic.twentyfive = ModeButton ("twentyfive", "25", "25", out classic.twentyfive_text);
		classic.fifty = ModeButton ("fifty", "50", "50", out classic.fifty_text);
		classic.hundred = ModeButton ("hundred", "Pro", "100", out classic.hundred_text);

		var white = Panel (Make ("white", 0, H / 4, -1), White);
		white.AddComponent<MenuWhite> ();
		var arcade = white.AddComponent<ArcadeSubmenu> ();
		arcade.sound = Clip ("menu");
		arcade.normal = ModeButton ("normal", "Normal", "Normal", out arcade.normal_text);
		arcade.faster = ModeButton ("faster", "Faster", "Faster", out arcade.faster_text);
		arcade.reverse = ModeButton ("reverse", "Reverse", "Reverse", out arcade.reverse_text);

		var credits = Panel (Make ("black_bottom", W / 2, -H / 4, -1), Black).AddComponent<CreditsSubMenu> ();
		credits.credits1 = Row ("credits1", "made by", out credits.made_by);
		credits.credits2 = Row ("credits2", "Tim Valvanix", out credits.tim_valvanix);
		credits.credits3 = Row ("credits3", "year", out credits.year);

		Text ("classic_title", "Classic", 0, H / 4, -1.2f).gameObject.AddComponent<CenterText> ().left = true;
		Text ("arcade_title", "Arcade", 0, H / 4, -1.2f).gameObject.AddComponent<CenterText> ();
		Text ("credits_title", "Credits", W * 3 / 8, -H / 4, -1.2f);

		var sound = Make ("sound", 0.6f - W / 2, 0.6f - H / 2, -0.5f);
		Sprite (sound, 1, 1, White).gameObject.AddComponent<Collider2D> ();
		sound.AddComponent<SoundSubmenu> ().balken = Sprite (Make ("balken", 0, 0, -0.1f, sound.transform), 1, 0.2f, new Color (0.7f, 0.01f, 0.01f, 1));
	}

	static void Game () {
		var camera = MakeCamera ();
		camera.gameObject.AddComponent<Scroller> ();
		var creator = Make ("Scripts", 0, 0, 0).AddComponent<LevelCreator> ();
		// Under the camera, so it stays on screen while the camera moves.
		creator.scoreText = Text ("score", "", 0.3f - W / 2, H / 2 - 0.3f, 8, camera.transform).gameObject;
		creator.startText = Text ("start", "Start", 0, -H, -1).gameObject;
		creator.finish = Result ("Finish", new Color (0.1f, 0.6f, 0.2f, 1), "TimeText", "", "RecordText", "");
		var gameover = Result ("GameOver", Grey, "GameOverText", "Game over", "RecordText", "", "GameModeText", "Classic");

		creator.whiteTile = Tile ("WhiteTile", White);
		var white = creator.whiteTile.AddComponent<WhiteTile> ();
		white.sound = Clip ("tile");
		white.gameover = gameover;
		creator.blackTile = Tile ("BlackTile", Black);
		var black = creator.blackTile.AddComponent<BlackTile> ();
		black.sound = Clip ("wrong");
		black.gameover = gameover;
	}

	static void Sample () {
		MakeCamera ();
		Sprite (Make ("MoveSample", -1, 1, 0), 1, 1, White).gameObject.AddComponent<MoveSample> ();
		Sprite (Make ("RotateSample", 0, -1, 0), 1, 1, White).gameObject.AddComponent<RotateSample> ();
		Make ("SampleInfo", 0, 0, 0).AddComponent<SampleInfo> ();
	}

	static Camera MakeCamera () {
		return Make ("Main Camera", 0, 0, -10).AddComponent<Camera> ();
	}

	static GameObject Make (string name, float x, float y, float z, Transform parent = null) {
		var o = new GameObject (name);
		o.transform.parent = parent;
		o.transform.localPosition = new Vector3 (x, y, z);
		return o;
	}

	static SpriteRenderer Sprite (GameObject o, float width, float height, Color color) {
		var sprite = o.AddComponent<SpriteRenderer> ();
		sprite.size = new Vector2 (width, height);
		sprite.color = color;
		return sprite;
	}

	static TextMesh Text (string name, string text, float x, float y, float z, Transform parent = null) {
		var mesh = Make (name, x, y, z, parent).AddComponent<TextMesh> ();
		mesh.text = text;
		return mesh;
	}

	static AudioClip Clip (string name) {
		return new AudioClip { name = name };
	}

	// A menu panel: a quarter of the screen, centred on the side edge where its rows rest, so that it
	// hides them there and leaves the middle free for them when they show.
	static GameObject Panel (GameObject o, Color color) {
		Sprite (o, W / 2, H / 2, color);
		o.AddComponent<Collider2D> ();
		o.AddComponent<AudioSource> ();
		return o;
	}

	// A submenu row, half the screen wide, behind the panels, with its label under it. The submenu
	// places both.
	static GameObject Row (string name, string label, out GameObject text) {
		var row = Make (name, 0, 0, -0.5f);
		Sprite (row, 1, 2, Grey);
		row.transform.localScale = new Vector3 (W / 2, 1, 1);
		text = Text (name + "_text", label, 0, 0, -0.1f, row.transform).gameObject;
		return row;
	}

	static GameObject ModeButton (string name, string gameSubMode, string label, out GameObject text) {
		var button = Row (name, label, out text);
		button.AddComponent<Collider2D> ();
		button.AddComponent<ModeSetter> ().gameSubMode = gameSubMode;
		return button;
	}

	static GameObject Tile (string name, Color color) {
		var tile = PlayerLoop.Prefab (name);
		Sprite (tile, 1, 1, color);
		tile.AddComponent<Collider2D> ();
		tile.AddComponent<AudioSource> ();
		return tile;
	}

	// The finish or game-over panel: a screen-sized background that shadows the tiles behind it, its
	// texts (name, text pairs), Play again and Menu.
	static GameObject Result (string name, Color color, params string[] texts) {
		var panel = PlayerLoop.Prefab (name);
		Sprite (panel, W, H, color);
		panel.AddComponent<Collider2D> ();
		for (int i = 0; i < texts.Length; i += 2) {
			Text (texts[i], texts[i + 1], 0, 3 - i / 2, -0.1f, panel.transform);
		}
		ResultButton (panel, "PlayAgain", "Play again", -1.5f).AddComponent<PlayAgain> ();
		ResultButton (panel, "Menu", "Menu", -3).AddComponent<LoadMenu> ();
		return panel;
	}

	static GameObject ResultButton (GameObject panel, string name, string caption, float y) {
		var button = Text (name, caption, 0, y, -0.1f, panel.transform).gameObject;
		Sprite (button, 2.5f, 1, White);
		button.AddComponent<Collider2D> ();
		return button;
	}
}
