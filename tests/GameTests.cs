// Each job through the example's own scenes and tap, as the program joins them, then the rules that
// the jobs rest on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test gets a fresh instance: the constructor loads the menu and runs one frame, and xUnit
/// calls Dispose afterwards. Console output and PlayerPrefs.path are process-wide, which is why the
/// assembly turns off parallel test runs.
/// </summary>
public class GameTests : IDisposable {

	/// <summary>
	/// Collects everything the game writes to the console, such as "sound:" and "open:" lines, so
	/// tests can assert on it.
	/// </summary>
	readonly StringWriter output = new StringWriter ();
	/// <summary>
	/// Holds the real console writer so Dispose can put it back.
	/// </summary>
	readonly TextWriter console = Console.Out;

	public GameTests () {
		// Path.GetTempFileName creates a new empty file, so records and the sound setting start
		// blank in every test and never carry over from another test.
		PlayerPrefs.path = Path.GetTempFileName ();
		Console.SetOut (output);
		Scenes.Register ();
		PlayerLoop.Load ("menu");
		PlayerLoop.RunFrame ();
	}

	public void Dispose () {
		Console.SetOut (console);
		// Removes this test's prefs file once the console has been restored.
		File.Delete (PlayerPrefs.path);
	}

	static GameObject Find (string name) {
		return GameObject.Find (name);
	}

	static string Text (string name) {
		return Find (name).GetComponent<TextMesh> ().text;
	}

	/// <summary>
	/// Converts the object's world position to a screen point through the main camera and taps
	/// there, so input goes through Program.Tap's screen coordinates instead of calling the object
	/// directly.
	/// </summary>
	static void Tap (GameObject o) {
		Vector3 p = Camera.main.WorldToScreenPoint (o.transform.position);
		Program.Tap (p.x, p.y);
	}

	/// <summary>
	/// The 0.75 second wait lets the panel's rows slide in before the button is tapped. Clearing
	/// output afterwards leaves only the sounds of the game itself for later asserts.
	/// </summary>
	void Enter (string panel, string button) {
		Tap (Find (panel));
		Program.Wait (0.75f);
		Tap (Find (button));
		output.GetStringBuilder ().Clear ();
	}

	static T[] All<T> () where T : Component {
		// The Where filter relies on the component's conversion to bool, so objects without a T
		// drop out.
		return PlayerLoop.sceneObjects.Select (o => o.GetComponent<T> ()).Where (c => c).ToArray ();
	}

	/// <summary>
	/// First throws when no white tile is active.
	/// </summary>
	static WhiteTile Active {
		get { return All<WhiteTile> ().First (w => w.is_active); }
	}

	static LevelCreator Creator {
		get { return Find ("Scripts").GetComponent<LevelCreator> (); }
	}

	/// <summary>
	/// Tests read only the red channel. It is 0.5 after a correct tap, 0.7 on a wrong or missed
	/// tile, and 0 on an untouched black tile.
	/// </summary>
	static Color ColorOf (Component c) {
		return c.GetComponent<SpriteRenderer> ().color;
	}

	[Fact]
	public void MenuOpensWithItsPanelsSizedFromGlobals () {
		string shown = Program.Show ();
		foreach (var name in new[] { "black", "white", "black_bottom", "sound", "classic_title", "arcade_title" }) {
			Assert.Contains (name + " at ", shown);
		}
		Assert.DoesNotContain ("balken", shown);
		Assert.Equal (10, Globals.screenHeight);
		Assert.Equal (5.625f, Globals.screenWidth, 4);
		Assert.Equal (2.5f, Globals.gridHeight);
		Assert.Equal (5.625f / 4, Globals.gridWidth, 4);
	}

	[Fact]
	public void EachPanelSlidesItsRowsInAndSendsTheOthersBack () {
		Tap (Find ("black"));
		Program.Wait (0.75f);
		Assert.Equal (0, Find ("hundred").transform.position.x);
		Assert.Contains ("sound: menu", output.ToString ());
		Tap (Find ("white"));
		Program.Wait (0.75f);
		Assert.Equal (0, Find ("reverse").transform.position.x);
		// Opening another panel moves the old panel's rows to minus half the screen width, which
		// is -2.8125 for a width of 5.625.
		Assert.Equal (-Globals.screenWidth / 2, Find ("hundred").transform.position.x);
		output.GetStringBuilder ().Clear ();
		Tap (Find ("black_bottom"));
		Program.Wait (0.75f);
		Assert.Equal (0, Find ("credits3").transform.position.x);
		Assert.Equal (Globals.screenWidth / 2, Find ("reverse").transform.position.x);
		// Output was cleared after the white tap, so the empty string shows that black_bottom
		// plays no sound.
		Assert.Equal ("", output.ToString ());
	}

	[Fact]
	public void SoundButtonTurnsSoundOffAndTheSettingOutlivesARestart () {
		Tap (Find ("sound"));
		Assert.True (Find ("balken").GetComponent<SpriteRenderer> ().enabled);
		Tap (Find ("black"));
		// With sound off, tapping a panel writes nothing.
		Assert.Equal ("", output.ToString ());
		// The reload below uses the same prefs file, so the enabled balken there can only come
		// from the saved setting.
		PlayerPrefs.path = PlayerPrefs.path;
		PlayerLoop.Load ("menu");
		PlayerLoop.RunFrame ();
		Assert.True (Find ("balken").GetComponent<SpriteRenderer> ().enabled);
		Tap (Find ("sound"));
		Assert.False (Find ("balken").GetComponent<SpriteRenderer> ().enabled);
		Tap (Find ("white"));
		Assert.Contains ("sound: menu", output.ToString ());
	}

	[Fact]
	public void ShownModeButtonLoadsTheGameWithGameModeKept () {
		var mode = Find ("GameMode");
		Enter ("black", "fifty");
		Assert.NotNull (Find ("Scripts"));
		Assert.Null (Find ("black"));
		Assert.Same (mode, Find ("GameMode"));
		Assert.Equal (50, mode.GetComponent<GameMode> ().numberOfRows);
	}

	[Fact]
	public void RowModeBuildsFiveBatchesAndEndsWithTimeAndRecord () {
		Enter ("black", "twentyfive");
		LevelCreator creator = Creator;
		// One batch holds five white tiles, one per row.
		Assert.Equal (5, All<WhiteTile> ().Length);
		Assert.Equal (Active.transform.position.x, Find ("start").transform.position.x);
		// A white tile that is not the active one changes nothing.
		Tap (Active.successor.gameObject);
		Assert.False (creator.startTimer);
		Assert.Equal ("", output.ToString ());
		var seen = new HashSet<WhiteTile> ();
		WhiteTile last = null;
		// Taps the active tile once per row. The timer stays on after every tap except the 25th,
		// which ends the round.
		for (int row = 0; row < 25; row++) {
			seen.UnionWith (All<WhiteTile> ());
			last = Active;
			Tap (last.gameObject);
			Assert.True (creator.startTimer || row == 24);
			Assert.Equal (0.5f, ColorOf (last).r);
		}
		seen.UnionWith (All<WhiteTile> ());
		// The set counts distinct white tiles that ever existed, one for each of the 25 rows.
		Assert.Equal (25, seen.Count);
		Assert.False (last.successor);
		GameObject finish = Find ("Finish(Clone)");
		// The finish line is placed 2.5 grid heights above the last tile: 2.5 × 2.5 = 6.25 units.
		Assert.Equal (last.transform.position.y + Globals.gridHeight * 2.5f, finish.transform.position.y);
		Program.Wait (0.5f);
		// Half a second lets the camera settle on the finish line's height, to three decimals.
		Assert.Equal (finish.transform.position.y, Camera.main.transform.position.y, 3);
		// The time shows three decimals and a trailing double quote, for example 12.345".
		Assert.Equal (creator.time.ToString ("F3") + "\"", Text ("TimeText"));
		Assert.Equal ("Record: " + Text ("TimeText"), Text ("RecordText"));
		Assert.Equal (creator.time, PlayerPrefs.GetFloat ("Score25"));
	}

	[Fact]
	public void ArcadeRoundScoresUntilAWhiteTileLeavesTheBottom () {
		Enter ("white", "normal");
		for (int i = 0; i < 7; i++) {
			Tap (Active.gameObject);
		}
		Assert.Equal ("7", Creator.score.text);
		Assert.Equal (0, Creator.score.transform.position.x);
		Assert.Equal (15, All<WhiteTile> ().Length);
		// Four seconds without a tap let a white tile scroll past the bottom. Scrolling then
		// stops, the tile turns red 0.7, and the game over panel reaches full scale.
		Program.Wait (4);
		Assert.False (Camera.main.GetComponent<Scroller> ().scroll);
		Assert.Contains (All<WhiteTile> (), w => ColorOf (w).r == 0.7f);
		Assert.Equal (1, Find ("GameOver(Clone)").transform.localScale.x);
		Assert.Equal ("7", Text ("GameOverText"));
		Assert.Equal ("Record: 7", Text ("RecordText"));
		Assert.Equal ("Arcade", Text ("GameModeText"));
		// The arcade score is kept under Score8; the Normal sub-mode gets speed 8 in the theory
		// below.
		Assert.Equal (7, PlayerPrefs.GetInt ("Score8"));
	}

	[Fact]
	public void WrongTapEndsTheRoundOnce () {
		Enter ("black", "twentyfive");
		Tap (Active.gameObject);
		BlackTile[] blacks = All<BlackTile> ();
		// A black tile is a wrong tap: it turns red 0.7 and stops the timer, which freezes the
		// time.
		Tap (blacks[3].gameObject);
		Assert.Equal (0.7f, ColorOf (blacks[3]).r);
		Assert.False (Creator.startTimer);
		float time = Creator.time;
		// A second wrong tap after the round has ended leaves the tile unchanged.
		Tap (blacks[4].gameObject);
		Assert.Equal (0, ColorOf (blacks[4]).r);
		// Only the first correct tap and a single wrong sound at half volume were played.
		Assert.Equal ("sound: tile\nsound: wrong at volume 0.5\n", output.ToString ());
		Program.Wait (1);
		Assert.Equal (time, Creator.time);
		// A lost round stores no time, so the record reads 0.000.
		Assert.Equal ("Record: 0.000\"", Text ("RecordText"));
		Assert.Equal ("Classic", Text ("GameModeText"));
	}

	[Fact]
	public void PlayAgainKeepsTheModeAndMenuGoesBack () {
		Enter ("black", "twentyfive");
		// Tapping a black tile first ends the round at once. The one-second wait lets the
		// PlayAgain and Menu buttons appear.
		Tap (All<BlackTile> ()[0].gameObject);
		Program.Wait (1);
		Tap (Find ("PlayAgain"));
		Assert.Null (Find ("GameOver(Clone)"));
		Assert.Equal (5, All<WhiteTile> ().Length);
		Assert.Equal (25, Find ("GameMode").GetComponent<GameMode> ().numberOfRows);
		Tap (All<BlackTile> ()[0].gameObject);
		Program.Wait (1);
		Tap (Find ("Menu"));
		Assert.Null (Find ("Scripts"));
		Assert.NotNull (Find ("black"));
	}

	[Fact]
	public void TilesMoreThanAScreenHeightBelowTheCameraAreRemoved () {
		Enter ("black", "twentyfive");
		for (int i = 0; i < 6; i++) {
			Tap (Active.gameObject);
		}
		// The tile list is taken before the wait, so tiles destroyed during it can still be
		// checked.
		var tiles = PlayerLoop.sceneObjects.Where (o => o.GetComponent<WhiteTile> () || o.GetComponent<BlackTile> ()).ToList ();
		Program.Wait (1.1f);
		float camera = Camera.main.transform.position.y;
		Assert.Equal (15, camera, 3);
		foreach (var tile in tiles) {
			// After six taps and 1.1 seconds the camera sits at y 15. Only tiles below y 5, more
			// than a screen height of 10 beneath it, must be gone; a destroyed object converts to
			// false.
			Assert.Equal (camera - tile.transform.position.y > Globals.screenHeight, !tile);
		}
	}

	[Fact]
	public void SampleMovesAndRocksForEverAndItsButtonOpensTheSite () {
		PlayerLoop.Load ("sample");
		Transform move = Find ("MoveSample").transform, rotate = Find ("RotateSample").transform;
		float x = move.position.x;
		bool there = false, back = false, turned = false, turnedBack = false;
		// Flags latch with |=. Each return counts only after its outward move or turn, so the
		// assert proves a full swing in both directions within 300 frames.
		for (int frame = 0; frame < 300; frame++) {
			PlayerLoop.RunFrame ();
			there |= move.position.x == x + 2;
			back |= there && move.position.x == x;
			turned |= rotate.rotation.eulerAngles.x == 90;
			turnedBack |= turned && rotate.rotation.eulerAngles.x == 0;
		}
		Assert.True (there && back && turned && turnedBack);
		Assert.Contains ("button: http://itween.pixelplacement.com", PlayerLoop.gui);
		Assert.Equal (2, PlayerLoop.gui.Count (g => g.StartsWith ("label: iTween")));
		// Passing the button's label as the second argument clicks it, which writes one open line.
		PlayerLoop.RunFrame (null, "http://itween.pixelplacement.com");
		Assert.Equal ("open: http://itween.pixelplacement.com\n", output.ToString ());
	}

	[Fact]
	public void RecordsKeepTheLowerTimeAndTheHigherScoreAndReadZeroAsNone () {
		Enter ("black", "twentyfive");
		// ShowFinish builds the record text before setTime writes into it.
		Creator.ShowFinish ();
		// Times 5, then 7, then 3: 7 does not beat 5, but 3 replaces it.
		foreach (var (time, record) in new[] { (5f, "5.000"), (7f, "5.000"), (3f, "3.000") }) {
			Creator.time = time;
			Creator.setTime ();
			Assert.Equal ("Record: " + record + "\"", Text ("RecordText"));
		}
		PlayerLoop.Load ("menu");
		PlayerLoop.RunFrame ();
		Enter ("white", "normal");
		// Presets an arcade record of 2 and creates the game over panel so showRecord has a
		// RecordText to write.
		PlayerPrefs.SetInt ("Score8", 2);
		UnityEngine.Object.Instantiate (Creator.blackTile.GetComponent<BlackTile> ().gameover, new Vector3 (), new Quaternion ());
		// Taps add up across rounds: after one tap the score is 1 and the record stays 2; after
		// two more taps the score is 3 and replaces it.
		foreach (var (taps, record) in new[] { (1, "2"), (2, "3") }) {
			for (int i = 0; i < taps; i++) {
				Creator.arcadeTilePressed ();
			}
			Creator.showRecord ();
			Assert.Equal ("Record: " + record, Text ("RecordText"));
		}
	}

	[Theory]
	[InlineData ("25", 25, 0)]
	[InlineData ("50", 50, 0)]
	[InlineData ("Pro", 100, 0)]
	[InlineData ("Normal", 0, 8)]
	[InlineData ("Faster", 0, 12)]
	[InlineData ("Reverse", 0, 4)]
	[InlineData ("unknown", 0, 0)]
	public void InitSetsTheRowsOrTheSpeedOfEachSubMode (string subMode, int rows, float speed) {
		var mode = Find ("GameMode").GetComponent<GameMode> ();
		// A mode chosen before, as after a round of Reverse and a return to the menu, leaves nothing.
		mode.gameSubMode = "Reverse";
		mode.init ();
		mode.gameSubMode = subMode;
		mode.init ();
		Assert.Equal (rows, mode.numberOfRows);
		Assert.Equal (speed, mode.time);
		Assert.Equal (subMode == "Reverse", mode.isReversed ());
	}
}
