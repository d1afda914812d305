/*
 * Drives the game from text commands on standard input. Main takes the screen size and language
 * from its arguments, and Start registers the scenes, loads scene 0 and runs one frame. A tap puts
 * a touch on the input for one frame, wait runs frames at 30 a second, and look prints the scene,
 * its active objects with their screen boxes and materials, and the GUI labels.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The host's part: starts the game on scene 0, taps the screen and lists what it shows.
/// Commands, one a line: tap X Y (screen pixels, origin bottom-left), wait S (seconds), look.
/// </summary>
public static class Host {

	public static void Start (int width, int height, SystemLanguage language) {
		Screen.width = width;
		Screen.height = height;
		Application.systemLanguage = language;
		// No finger is down when the first frame runs.
		Input.touch = null;
		Scenes.Register ();
		// Load builds scene 0 at once, not at the end of a frame as LoadLevel would, so this first
		// Frame already runs its scripts' Awake and Start.
		Application.Load (0);
		Application.Frame ();
	}

	// One touch, phase Began, for one frame.
	public static void Tap (float x, float y) {
		Input.touch = new Touch { position = new Vector2 (x, y), phase = TouchPhase.Began };
		Application.Frame ();
		// Cleared so that later frames see no touch.
		Input.touch = null;
	}

	public static void Wait (float seconds) {
		// Rounds to the nearest frame at 30 per second: 0.5 s gives floor(15.5) = 15 frames and 1
		// s gives 30, while zero or less runs none.
		for (int i = 0; i < Mathf.FloorToInt (seconds * 30f + 0.5f); i++) {
			Application.Frame ();
		}
	}

	// The scene's index, a line for each active object, then the labels that GUI drew in the last frame.
	public static string Look () {
		StringBuilder screen = new StringBuilder ("scene " + Application.loadedLevel + "\n");
		foreach (GameObject g in GameObject.scene.Where (g => g.active)) {
			// Corners are the position minus and plus half the scale. At 480x800 a unit is 80 px,
			// so an object at (0, 1.5) sized 4x1 spans (80,480)-(400,560).
			Vector3 low = Camera.main.WorldToScreenPoint (g.transform.position + g.transform.localScale * -0.5f);
			Vector3 high = Camera.main.WorldToScreenPoint (g.transform.position + g.transform.localScale * 0.5f);
			screen.Append (g.name + (g.tag == "Untagged" ? "" : " [" + g.tag + "]"));
			screen.Append (" (" + Math.Round (low.x) + "," + Math.Round (low.y) + ")-(" + Math.Round (high.x) + "," + Math.Round (high.y) + ")");
			Material m = g.guiText != null ? g.guiText.material : g.renderer.material;
			if (m.mainTexture != null) {
				screen.Append (" texture " + m.mainTexture.name);
			}
			// Listed only when they differ from the defaults, offset (0,0) and scale (1,1).
			if (m.mainTextureOffset.x != 0f || m.mainTextureOffset.y != 0f || m.mainTextureScale.x != 1f || m.mainTextureScale.y != 1f) {
				screen.Append (" offset " + m.mainTextureOffset + " scale " + m.mainTextureScale);
			}
			if (m.colorSet) {
				screen.Append (" colour " + m.color);
			}
			if (g.guiText != null) {
				screen.Append (" size " + g.guiText.fontSize + " text \"" + g.guiText.text + "\"");
			}
			screen.Append ("\n");
		}
		foreach (string label in GUI.labels) {
			screen.Append ("GUI " + label + "\n");
		}
		return screen.ToString ();
	}

	static void Main (string[] args) {
		// Width and height are read only when both are given.
		Start (args.Length > 1 ? int.Parse (args [0]) : 480, args.Length > 1 ? int.Parse (args [1]) : 800,
			args.Length > 2 ? Enum.Parse<SystemLanguage> (args [2], true) : Application.systemLanguage);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 3 && words [0] == "tap") {
				// Invariant culture, so "1.5" parses the same under any locale.
				Tap (float.Parse (words [1], CultureInfo.InvariantCulture), float.Parse (words [2], CultureInfo.InvariantCulture));
			} else if (words.Length == 2 && words [0] == "wait") {
				Wait (float.Parse (words [1], CultureInfo.InvariantCulture));
			} else if (words.Length == 1 && words [0] == "look") {
				Console.Write (Look ());
			} else if (words.Length > 0) {
				Console.WriteLine ("commands: tap X Y, wait S, look");
			}
		}
	}
}
