// Stand-in for the Unity engine: the frame loop with scenes by index, time, screen, touches, the camera,
// the ray test, GUI, saved values and the application, as far as src/ calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Time {
		internal static int frame, levelFrame;
		public static float time { get { return frame / 30f; } }
		public static float deltaTime { get { return 1f / 30f; } }
		public static float timeSinceLevelLoad { get { return (frame - levelFrame) / 30f; } }
	}

	public static class Screen {
		public static int width = 480, height = 800;
	}

	public static class Input {
		// The finger on the screen during this frame, if any.
		public static Touch? touch;
		public static int touchCount { get { return touch.HasValue ? 1 : 0; } }

		public static Touch GetTouch (int index) {
			if (index >= touchCount) {
				throw new ArgumentException ("Index out of bounds.");
			}
			return touch.Value;
		}
	}

	// Orthographic, 10 world units tall, centred on world (0, 0), looking along +z from z = -10.
	public class Camera {
		public static readonly Camera main = new Camera ();

		static float unit { get { return Screen.height / 10f; } }

		public Ray ScreenPointToRay (Vector3 position) {
			return new Ray (new Vector3 ((position.x - Screen.width / 2f) / unit, (position.y - Screen.height / 2f) / unit, -10f), new Vector3 (0f, 0f, 1f));
		}

		public Vector3 WorldToScreenPoint (Vector3 position) {
			return new Vector3 (Screen.width / 2f + position.x * unit, Screen.height / 2f + position.y * unit, position.z + 10f);
		}
	}

	public static class Physics {
		// The nearest active object with a Collider whose box holds the ray.
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float distance) {
			GameObject hit = GameObject.scene.Where (g => g.active && g.GetComponent<Collider> () != null
				&& Math.Abs (ray.origin.x - g.transform.position.x) <= g.transform.localScale.x / 2f
				&& Math.Abs (ray.origin.y - g.transform.position.y) <= g.transform.localScale.y / 2f
				&& g.transform.position.z - ray.origin.z <= distance)
				.OrderBy (g => g.transform.position.z).FirstOrDefault ();
			hitInfo = new RaycastHit { transform = hit == null ? null : hit.transform };
			return hit != null;
		}
	}

	// Nothing is drawn here: the labels of the last frame are kept for the screen listing.
	public static class GUI {
		public static readonly List<string> labels = new List<string> ();

		public static void Box (Rect position, string text, GUIStyle style) {
			labels.Add (text);
		}

		// GUI y counts from the top of the screen.
		public static bool Button (Rect position, Texture image, GUIStyle style) {
			labels.Add (image.name);
			return Input.touchCount > 0 && Input.touch.Value.phase == TouchPhase.Began
				&& position.Contains (new Vector2 (Input.touch.Value.position.x, Screen.height - Input.touch.Value.position.y));
		}
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		static readonly Dictionary<string, float> floats = new Dictionary<string, float> ();

		public static float GetFloat (string key) {
			float value;
			floats.TryGetValue (key, out value);
			return value;
		}

		public static void SetFloat (string key, float value) {
			floats [key] = value;
		}

		public static void DeleteAll () {
			floats.Clear ();
		}
	}

	public static class Application {
		public static SystemLanguage systemLanguage = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "fr" ? SystemLanguage.French : SystemLanguage.English;
		// The start registers a builder for each scene index.
		public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action> ();
		public static int loadedLevel;
		static int? pending;
		static readonly List<Routine> routines = new List<Routine> ();
		static readonly HashSet<string> reported = new HashSet<string> ();

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float at;
		}

		// Takes effect at the end of the frame.
		public static void LoadLevel (int index) {
			pending = index;
		}

		// There is no store app here.
		public static void OpenURL (string url) {
			Console.WriteLine ("OpenURL " + url);
		}

		public static void Frame () {
			GUI.labels.Clear ();
			foreach (MonoBehaviour b in Behaviours ()) {
				if (!b.awoken) {
					b.awoken = true;
					Call (b, "Awake");
				}
			}
			foreach (MonoBehaviour b in Behaviours ()) {
				if (!b.started) {
					b.started = true;
					Call (b, "Start");
				}
			}
			foreach (MonoBehaviour b in Behaviours ()) {
				Call (b, "Update");
			}
			foreach (Routine r in routines.Where (r => r.at <= Time.time + 0.0001f).ToList ()) {
				routines.Remove (r);
				Resume (r);
			}
			foreach (MonoBehaviour b in Behaviours ()) {
				Call (b, "OnGUI");
			}
			GameObject.scene.RemoveAll (g => g.destroyed);
			routines.RemoveAll (r => r.owner.gameObject.destroyed);
			Time.frame++;
			if (pending.HasValue) {
				Load (pending.Value);
			}
		}

		// Loads a scene at once: the old scene's objects and their coroutines go. The start loads scene 0 so.
		public static void Load (int index) {
			GameObject.scene.Clear ();
			routines.Clear ();
			loadedLevel = index;
			pending = null;
			Time.levelFrame = Time.frame;
			scenes [index] ();
		}

		static List<MonoBehaviour> Behaviours () {
			return GameObject.scene.Where (g => g.active).SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();
		}

		// Runs the routine up to its next yield.
		internal static void Resume (Routine r) {
			try {
				if (!r.steps.MoveNext ()) {
					return;
				}
			} catch (Exception e) {
				Report (r.owner, "coroutine", e);
				return;
			}
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			r.at = Time.time + (wait == null ? Time.deltaTime / 2f : wait.seconds);
			routines.Add (r);
		}

		// The scripts' own methods, called by name; what one throws is written once and the frame goes on.
		static void Call (MonoBehaviour b, string method) {
			MethodInfo m = b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null || !b.gameObject.active) {
				return;
			}
			try {
				m.Invoke (b, null);
			} catch (TargetInvocationException e) {
				Report (b, method, e.InnerException);
			}
		}

		static void Report (MonoBehaviour b, string method, Exception e) {
			string message = b.GetType ().Name + "." + method + ": " + e.GetType ().Name + ": " + e.Message;
			if (reported.Add (message)) {
				Console.Error.WriteLine (message);
			}
		}
	}
}
