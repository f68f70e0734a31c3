// The host's part, where Unity's player would stand: it opens a scene of Scenes.cs ("menu", or the one
// named on the command line), then turns each typed line into frames, input and output.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Program {

	public static void Main (string[] args) {
		Scenes.Register ();
		PlayerLoop.Load (args.Length > 0 ? args[0] : "menu");
		PlayerLoop.RunFrame ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] words = line.Trim ().Split (' ');
			try {
				switch (words[0]) {
				case "tap":
					Tap (Number (words[1]), Number (words[2]));
					break;
				case "wait":
					Wait (Number (words[1]));
					break;
				case "click":
					PlayerLoop.RunFrame (null, line.Trim ().Substring (5).Trim ());
					break;
				case "show":
					Console.Write (Show ());
					break;
				default:
					throw new FormatException ();
				}
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentOutOfRangeException) {
				Console.WriteLine ("commands: tap X Y, wait SECONDS, click CAPTION, show");
			}
		}
	}

	static float Number (string word) {
		return float.Parse (word, CultureInfo.InvariantCulture);
	}

	// A press at screen pixel x, y (origin bottom-left), then the frames of a quick tap: 0.1 s in all.
	public static void Tap (float x, float y) {
		PlayerLoop.RunFrame (new Vector3 (x, y, 0));
		Wait (0.1f - Time.deltaTime);
	}

	public static void Wait (float seconds) {
		for (int i = (int)Math.Round (seconds / Time.deltaTime); i > 0; i--) {
			PlayerLoop.RunFrame ();
		}
	}

	// What a player would see: each object in the camera's view with a shown sprite or text, then the
	// GUI of the last frame.
	public static string Show () {
		var s = new StringBuilder ();
		Camera camera = Camera.main;
		foreach (var o in PlayerLoop.sceneObjects) {
			var sprite = o.GetComponent<SpriteRenderer> ();
			var text = o.GetComponent<TextMesh> ();
			Vector3 p = camera.WorldToScreenPoint (o.transform.position);
			bool spriteShown = sprite && sprite.enabled && InView (camera, sprite.bounds);
			bool textShown = text && text.text != "" && p.x >= 0 && p.x <= camera.pixelWidth && p.y >= 0 && p.y <= camera.pixelHeight;
			if (spriteShown || textShown) {
				s.Append (o.name + " at " + Math.Round (p.x) + " " + Math.Round (p.y));
				s.Append (spriteShown ? " " + sprite.color : "");
				s.Append (textShown ? " \"" + text.text + "\"" : "");
				Vector3 turn = o.transform.rotation.eulerAngles;
				s.AppendLine (turn.x != 0 || turn.y != 0 || turn.z != 0 ? " turned " + turn : "");
			}
		}
		foreach (var g in PlayerLoop.gui) {
			s.AppendLine ("gui " + g);
		}
		return s.ToString ();
	}

	static bool InView (Camera camera, Bounds b) {
		Vector3 low = camera.WorldToScreenPoint (b.center - b.size * 0.5f), high = camera.WorldToScreenPoint (b.center + b.size * 0.5f);
		return low.x < camera.pixelWidth && high.x > 0 && low.y < camera.pixelHeight && high.y > 0;
	}
}
