// Stand-in for the Unity engine, not the engine: its objects, components and player loop, with only
// the members that the scripts in src/ call, plus what the host in example/ needs to build a scene,
// run frames and list what is in the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		internal virtual bool alive { get { return !destroyed; } }

		// False when null or destroyed, as in Unity.
		public static implicit operator bool (Object o) {
			return !(o is null) && o.alive;
		}

		public static bool operator == (Object a, Object b) {
			if (!a || !b) {
				return !a && !b;
			}
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals (object o) {
			return ReferenceEquals (this, o);
		}

		public override int GetHashCode () {
			return base.GetHashCode ();
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<object, object> ();
			GameObject clone = PlayerLoop.CloneTree ((GameObject)original, null, map);
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			PlayerLoop.CopyFields (map);
			PlayerLoop.AwakeAll ();
			return clone;
		}

		// Takes effect at the end of the frame.
		public static void Destroy (Object obj) {
			PlayerLoop.destroying.Add (obj);
		}

		public static void DontDestroyOnLoad (Object target) {
			((GameObject)target).kept = true;
		}
	}

	public sealed class GameObject : Object {
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		internal bool kept, prefab;

		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			PlayerLoop.objects.Add (this);
		}

		// In the running scene: not destroyed and not part of a prefab.
		internal bool live {
			get { return !destroyed && !root.prefab; }
		}

		internal GameObject root {
			get { return transform.parent is null ? this : transform.parent.gameObject.root; }
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add (c);
			if (!PlayerLoop.loading) {
				PlayerLoop.AwakeAll ();
			}
			return c;
		}

		// The most recently created live object of that name.
		public static GameObject Find (string name) {
			return PlayerLoop.objects.LastOrDefault (o => o.live && o.name == name);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		internal override bool alive { get { return !destroyed && gameObject; } }

		public Transform transform { get { return gameObject.transform; } }
		public Collider2D collider2D { get { return GetComponent<Collider2D> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		readonly List<Timer> timers = new List<Timer> ();

		class Timer {
			public double due;
			public IEnumerator routine;
			public string method;
			public float rate;
		}

		// Runs to the first yield at once; resumes when its WaitForSeconds has elapsed.
		public void StartCoroutine (IEnumerator routine) {
			Step (new Timer { routine = routine });
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			timers.Add (new Timer { method = methodName, due = PlayerLoop.time + time, rate = repeatRate });
		}

		void Step (Timer t) {
			timers.Remove (t);
			if (t.routine.MoveNext ()) {
				var wait = t.routine.Current as WaitForSeconds;
				t.due = PlayerLoop.time + (wait == null ? 0 : wait.seconds);
				timers.Add (t);
			}
		}

		internal void RunDue () {
			foreach (var t in timers.Where (t => t.due <= PlayerLoop.time + 1e-6).ToList ()) {
				if (!alive) {
					return;
				}
				if (t.routine != null) {
					Step (t);
				} else {
					t.due += t.rate;
					PlayerLoop.Send (this, t.method);
				}
			}
		}
	}

	public sealed class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3 (1, 1, 1);
		public Quaternion rotation { get; set; }

		// Setting the parent keeps the local values.
		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public Vector3 lossyScale {
			get { return parent is null ? localScale : Vector3.Scale (parent.lossyScale, localScale); }
		}

		// World position: composes through the parents' positions and scales (not rotations).
		public Vector3 position {
			get { return parent is null ? localPosition : parent.position + Vector3.Scale (parent.lossyScale, localPosition); }
			set {
				if (parent is null) {
					localPosition = value;
				} else {
					Vector3 d = value - parent.position, s = parent.lossyScale;
					localPosition = new Vector3 (d.x / s.x, d.y / s.y, d.z / s.z);
				}
			}
		}
	}

	/// <summary>
	/// The part of Unity that no script calls: scenes, frames and the messages Awake, Start, Update
	/// and OnGUI. A frame lasts a fixed 1/60 s.
	/// </summary>
	public static class PlayerLoop {
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Object> destroying = new List<Object> ();
		internal static bool loading;
		internal static string pendingLevel;
		internal static long frame;
		internal static string click;
		// The current frame's time in seconds.
		internal static double time {
			get { return frame / 60.0; }
		}

		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo> ();

		// The objects of the running scene, in the order they were made.
		public static IEnumerable<GameObject> sceneObjects {
			get { return objects.Where (o => o.live); }
		}

		// The GUI labels and buttons drawn in the last frame.
		public static readonly List<string> gui = new List<string> ();

		// A GameObject kept out of the scene until it is instantiated.
		public static GameObject Prefab (string name) {
			return new GameObject (name) { prefab = true };
		}

		// Destroys every object that DontDestroyOnLoad did not keep, then builds the named scene.
		public static void Load (string name) {
			foreach (var o in objects.Where (o => !o.root.kept).ToList ()) {
				o.destroyed = true;
				objects.Remove (o);
			}
			loading = true;
			scenes[name] ();
			loading = false;
			AwakeAll ();
		}

		// One frame: the press (screen pixels) or GUI click given, Start, Update, the coroutines and
		// invokes that are due, OnGUI, then the destroys and a pending LoadLevel.
		public static void RunFrame (Vector3? press = null, string clickCaption = null) {
			Input.pressed = press.HasValue;
			if (press.HasValue) {
				Input.mousePosition = press.Value;
			}
			click = clickCaption;
			List<MonoBehaviour> fresh;
			while ((fresh = Behaviours ().Where (b => !b.started && b.enabled).ToList ()).Count > 0) {
				foreach (var b in fresh) {
					b.started = true;
					Send (b, "Start");
				}
			}
			foreach (var b in Behaviours ().ToList ()) {
				if (b.alive && b.enabled) {
					Send (b, "Update");
				}
			}
			foreach (var b in Behaviours ().ToList ()) {
				b.RunDue ();
			}
			gui.Clear ();
			foreach (var b in Behaviours ().ToList ()) {
				Send (b, "OnGUI");
			}
			foreach (var o in destroying) {
				var go = o as GameObject;
				if (go is null) {
					o.destroyed = true;
					((Component)o).gameObject.components.Remove ((Component)o);
				} else {
					foreach (var gone in objects.Where (x => IsUnder (x.transform, go.transform)).ToList ()) {
						gone.destroyed = true;
						objects.Remove (gone);
					}
				}
			}
			destroying.Clear ();
			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				Load (level);
			}
			frame++;
		}

		// The transform itself or one of its children's, at any depth.
		static bool IsUnder (Transform t, Transform ancestor) {
			return ReferenceEquals (t, ancestor) || !(t.parent is null) && IsUnder (t.parent, ancestor);
		}

		static IEnumerable<MonoBehaviour> Behaviours () {
			return sceneObjects.SelectMany (o => o.components.OfType<MonoBehaviour> ());
		}

		internal static void AwakeAll () {
			foreach (var b in Behaviours ().Where (b => !b.awoken).ToList ()) {
				b.awoken = true;
				Send (b, "Awake");
			}
		}

		// Calls the named method whatever its access, if the behaviour has one.
		internal static void Send (Component c, string message) {
			var key = (c.GetType (), message);
			if (!messages.TryGetValue (key, out MethodInfo m)) {
				for (Type t = c.GetType (); m == null && t != null; t = t.BaseType) {
					m = t.GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				messages[key] = m;
			}
			m?.Invoke (c, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		// Copies an object and its children; map records each original against its copy.
		internal static GameObject CloneTree (GameObject original, Transform parent, Dictionary<object, object> map) {
			var copy = new GameObject (original.name);
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.rotation = original.transform.rotation;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (var c in original.components) {
				var k = (Component)Activator.CreateInstance (c.GetType ());
				k.gameObject = copy;
				copy.components.Add (k);
				map[c] = k;
			}
			foreach (var child in original.transform.children) {
				CloneTree (child.gameObject, copy.transform, map);
			}
			return copy;
		}

		// Gives each copied component the field values of its original; references to anything
		// inside the copied tree point at the copy.
		internal static void CopyFields (Dictionary<object, object> map) {
			foreach (var pair in map.Where (p => p.Key is Component && !(p.Key is Transform))) {
				for (Type t = pair.Key.GetType (); t != typeof (Component); t = t.BaseType) {
					if (t == typeof (MonoBehaviour)) {
						continue;
					}
					foreach (var f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object v = f.GetValue (pair.Key);
						f.SetValue (pair.Value, v != null && map.TryGetValue (v, out object mapped) ? mapped : v);
					}
				}
			}
		}
	}
}
