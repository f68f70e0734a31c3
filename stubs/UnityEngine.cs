// Stand-in for the Unity engine, not the engine: its values, rendering, physics, sound, input and
// settings, with only the members that the scripts in src/ call, plus the few the host needs. There
// is no screen, browser or sound device: sounds and opened addresses are printed, the log goes to
// Player.log in the working folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3 (Vector2 v) {
			return new Vector3 (v.x, v.y, 0);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z = 0) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static implicit operator Vector2 (Vector3 v) {
			return new Vector2 (v.x, v.y);
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 Scale (Vector3 a, Vector3 b) {
			return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z);
		}

		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	// Carries the Euler angles of a rotation, in degrees.
	public struct Quaternion {
		public Vector3 eulerAngles;
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "RGBA({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", r, g, b, a);
		}
	}

	public struct Bounds {
		public Vector3 center, size;
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5;
		public int pixelWidth = 540, pixelHeight = 960;

		// The scene's camera: the most recently made live one.
		public static Camera main {
			get { return PlayerLoop.sceneObjects.Select (o => o.GetComponent<Camera> ()).LastOrDefault (c => c); }
		}

		public float aspect {
			get { return (float)pixelWidth / pixelHeight; }
		}

		// Orthographic: pixels, origin bottom-left, to world.
		public Vector3 ScreenToWorldPoint (Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3 (c.x + (p.x / pixelWidth - 0.5f) * 2 * orthographicSize * aspect, c.y + (p.y / pixelHeight - 0.5f) * 2 * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint (Vector3 w) {
			Vector3 c = transform.position;
			return new Vector3 ((w.x - c.x) / (2 * orthographicSize * aspect) * pixelWidth + pixelWidth / 2f, (w.y - c.y) / (2 * orthographicSize) * pixelHeight + pixelHeight / 2f, w.z - c.z);
		}
	}

	// Draws a blank sprite of the given size in world units, times the object's scale.
	public class SpriteRenderer : Component {
		public Color color = new Color (1, 1, 1, 1);
		public bool enabled = true;
		public Vector2 size = new Vector2 (1, 1);

		public Bounds bounds {
			get { return new Bounds { center = transform.position, size = Vector3.Scale (size, transform.lossyScale) }; }
		}
	}

	// A box over the sprite's bounds.
	public class Collider2D : Behaviour {
	}

	public static class Physics2D {
		// The collider whose box holds the point; where several do, the one nearest the camera.
		public static Collider2D OverlapPoint (Vector2 point) {
			Collider2D hit = null;
			foreach (var o in PlayerLoop.sceneObjects) {
				var c = o.GetComponent<Collider2D> ();
				var sprite = o.GetComponent<SpriteRenderer> ();
				if (!c || !c.enabled || !sprite) {
					continue;
				}
				Bounds b = sprite.bounds;
				if (Math.Abs (point.x - b.center.x) <= b.size.x / 2 && Math.Abs (point.y - b.center.y) <= b.size.y / 2 && (!hit || b.center.z < hit.transform.position.z)) {
					hit = c;
				}
			}
			return hit;
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		// No sound device: prints what would be heard.
		public void PlayOneShot (AudioClip clip, float volumeScale = 1) {
			Console.WriteLine ("sound: " + clip.name + (volumeScale == 1 ? "" : " at volume " + volumeScale.ToString (CultureInfo.InvariantCulture)));
		}
	}

	public enum TextAnchor { UpperLeft, UpperCenter }

	public class TextMesh : Component {
		public string text = "";
		public TextAnchor anchor;
	}

	public enum TouchPhase { Began }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input {
		internal static bool pressed;

		public static Vector3 mousePosition { get; internal set; }

		// No touch screen.
		public static int touchCount {
			get { return 0; }
		}

		public static bool GetMouseButtonDown (int button) {
			return button == 0 && pressed;
		}

		public static Touch GetTouch (int index) {
			throw new ArgumentOutOfRangeException (nameof (index));
		}
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer, WP8Player }

	public static class Application {
		public static RuntimePlatform platform {
			get { return RuntimePlatform.LinuxPlayer; }
		}

		// Loads at the end of the frame.
		public static void LoadLevel (string name) {
			PlayerLoop.pendingLevel = name;
		}

		// No browser: prints the address.
		public static void OpenURL (string url) {
			Console.WriteLine ("open: " + url);
		}
	}

	// Kept in a plain text file, a line a key: name, type and value.
	public static class PlayerPrefs {
		static string file = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		public static string path {
			get { return file; }
			set {
				file = value;
				values = null;
			}
		}

		static Dictionary<string, string> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, string> ();
					if (File.Exists (file)) {
						foreach (var line in File.ReadAllLines (file).Select (l => l.Split ('\t')).Where (l => l.Length == 2)) {
							values[line[0]] = line[1];
						}
					}
				}
				return values;
			}
		}

		public static int GetInt (string key, int defaultValue = 0) {
			return Values.TryGetValue (key, out string v) && int.TryParse (v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
		}

		public static float GetFloat (string key) {
			return Values.TryGetValue (key, out string v) && v.Contains ('f') ? float.Parse (v.TrimEnd ('f'), CultureInfo.InvariantCulture) : 0;
		}

		public static void SetInt (string key, int value) {
			Values[key] = value.ToString (CultureInfo.InvariantCulture);
		}

		public static void SetFloat (string key, float value) {
			Values[key] = value.ToString ("R", CultureInfo.InvariantCulture) + "f";
		}

		public static void Save () {
			File.WriteAllLines (file, Values.Select (p => p.Key + "\t" + p.Value));
		}
	}

	// To Player.log in the working folder, as Unity's player log.
	public static class Debug {
		static StreamWriter log;

		public static void Log (object message) {
			if (log == null) {
				log = new StreamWriter ("Player.log") { AutoFlush = true };
			}
			log.WriteLine (message);
		}
	}

	public static class Time {
		public static float deltaTime {
			get { return 1f / 60; }
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();

		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}

	public static class GUILayout {
		public static void Label (string text) {
			PlayerLoop.gui.Add ("label: " + text);
		}

		// True on the frame the host clicks the button of this caption.
		public static bool Button (string text) {
			PlayerLoop.gui.Add ("button: " + text);
			return text == PlayerLoop.click;
		}

		public static void BeginHorizontal () {
		}

		public static void EndHorizontal () {
		}
	}
}
