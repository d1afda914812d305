using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The five scenes, built in code as the engine would load them, by the indices that src/ loads.
/// Positions and sizes are in world units: the screen is 10 units tall, centred on (0, 0).
/// </summary>
public static class Scenes {

	public static void Register () {
		Application.scenes [0] = Menu;
		Application.scenes [1] = Results;
		Application.scenes [2] = () => Game (3, 2);
		Application.scenes [3] = () => Game (3, 4);
		Application.scenes [4] = Buy;
	}

	static void Menu () {
		Script<full_size> (new GameObject ("fond")).transform.position = new Vector3 (0f, 0f, 10f);
		Obj ("facile", 0f, 1.5f, 4f, 1f, true);
		Obj ("normale", 0f, 0.2f, 4f, 1f, true);
		Obj ("difficile", 0f, -1.1f, 4f, 1f, true);
		Obj ("i", 2.4f, 4.4f, 0.8f, 0.8f, true);
		Obj ("langues", 0f, -5.6f, 6f, 2.4f, true);
		float x = -2f;
		foreach (string mode in new[] { "erreurs", "normal", "temps" }) {
			Script<menu_moving> (Obj (mode, x, 1.2f, 1.8f, 1.2f, true)).gameObject.active = false;
			x += 2f;
		}
		Obj ("texteT", 0f, -0.8f, 5f, 1f).active = false;
		Obj ("infos", 0f, 0.5f, 5f, 6f).active = false;
		// A sheet of 2 frames a row and 2 rows.
		Sprites logo = Script<Sprites> (Obj ("logo", 0f, 3.4f, 5f, 1.6f));
		logo.tempsSprites = 0.5f;
		logo.nbrSpritesParLigne = 2f;
		logo.nbrColonnesSprite = 2f;
		logo.stopNumberSprite = 4f;
		logo.StartRowY = 1f;
		logo.playOnStart = true;
		Script<menu> (new GameObject ("menu")).InfoButton = GameObject.Find ("i");
	}

	static void Results () {
		Obj ("plan", 0f, 1f, 5f, 4f);
		Text ("textTemps", -1.4f).active = false;
		Text ("textMeilleurTemps", -2f).active = false;
		Obj ("langue", 0f, -3.4f, 4f, 1.2f, true);
		float x = -1f;
		foreach (string colour in new[] { "red", "blue", "yellow" }) {
			Script<MaterialColorizer> (Obj (colour, x, -4.6f, 0.5f, 0.5f));
			x += 1f;
		}
		Script<gagneperdu> (new GameObject ("gagneperdu"));
	}

	static void Game (int columns, int rows) {
		List<GameObject> cards = new List<GameObject> ();
		for (int i = 0; i < columns * rows; i++) {
			cards.Add (Obj ("card", (i % columns - (columns - 1) / 2f) * 1.9f, ((rows - 1) / 2f - i / columns) * 1.9f, 1.6f, 1.6f, true));
		}
		Obj ("menu", 0f, -4.4f, 2f, 0.8f, true).tag = "MENU";
		Text ("records", 4.6f);
		Script<guiText> (Text ("hud", 4.2f)).gameObject.AddComponent<GuiRatioFixer> ();
		match m = Script<match> (new GameObject ("match"));
		m.Go = cards.ToArray ();
		m.texture = "grr uh oh happy robocop girl moustache triple vamp design".Split (' ').Select (face => new Texture { name = face }).ToArray ();
		foreach (GameObject card in cards) {
			card.renderer.material.mainTexture = m.textureBase;
		}
	}

	static void Buy () {
		Obj ("title", 0f, 3.5f, 5f, 1.5f);
		Obj ("explain", 0f, 0.6f, 5f, 3.5f);
		Obj ("btnBuy", 0f, -2.5f, 4f, 1.2f, true);
		Obj ("notBuy", 0f, -4f, 4f, 1.2f, true);
		buy b = Script<buy> (new GameObject ("buy"));
		b.buyBtn = GameObject.Find ("btnBuy");
		b.notBuyBtn = GameObject.Find ("notBuy");
	}

	// An object with a blank placeholder texture named after it; a tap reaches it where it has a Collider.
	static GameObject Obj (string name, float x, float y, float width, float height, bool tap = false) {
		GameObject go = new GameObject (name);
		go.transform.position = new Vector3 (x, y, 5f);
		go.transform.localScale = new Vector3 (width, height, 1f);
		go.renderer.material.mainTexture = new Texture { name = name };
		if (tap) {
			go.AddComponent<Collider> ();
		}
		return go;
	}

	static GameObject Text (string name, float y) {
		GameObject go = new GameObject (name);
		go.transform.position = new Vector3 (0f, y, 0f);
		go.AddComponent<GUIText> ();
		return go;
	}

	// The script on its object, with an AudioSource. Each texture, clip and style that it reads is a blank
	// placeholder named after its field, and each object that it reads is the scene's object of that name.
	static T Script<T> (GameObject go) where T : MonoBehaviour, new() {
		go.AddComponent<AudioSource> ();
		T script = go.AddComponent<T> ();
		foreach (FieldInfo field in typeof(T).GetFields (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
			if (field.FieldType == typeof(GameObject)) {
				field.SetValue (script, GameObject.scene.FirstOrDefault (g => g.name == field.Name));
			} else if (field.FieldType == typeof(GUIStyle) || field.FieldType.IsSubclassOf (typeof(Object))) {
				object placeholder = System.Activator.CreateInstance (field.FieldType);
				if (placeholder is Object) {
					((Object)placeholder).name = field.Name;
				}
				field.SetValue (script, placeholder);
			}
		}
		return script;
	}
}
