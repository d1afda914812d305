/*
 * Drives the game through the scenes that Scenes builds, as a player would. Get finds objects by
 * name, Tap turns an object's world position into a screen pixel through Camera.WorldToScreenPoint
 * and passes it to Host.Tap, and Host.Wait lets game time run. The assertions read textures,
 * GUIText, GUI labels, Application.loadedLevel, match statics and PlayerPrefs. Play starts from
 * scene 0 and taps a level, a mode and then the bar. Win builds on Play by tapping both cards of
 * each face, and Mismatch taps two cards with different faces.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps its state in statics: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// The game in the scenes that example/ builds, tapped at screen pixels as a player would.
/// </summary>
public class GameTests {

	/// <summary>
	/// Unlike GameObject.Find, this also finds inactive objects, because scene keeps them. It
	/// throws InvalidOperationException when no object has the name.
	/// </summary>
	static GameObject Get (string name) {
		return GameObject.scene.First (g => g.name == name);
	}

	/// <summary>
	/// The scenes name each placeholder texture after its object or field, so this name tells which
	/// face or image is on show.
	/// </summary>
	static string Texture (GameObject g) {
		return g.renderer.material.mainTexture.name;
	}

	static string Text (string name) {
		return Get (name).guiText.text;
	}

	static void Tap (GameObject g) {
		// On 480 by 800, one world unit is 80 pixels. For example, facile at (0, 1.5) becomes
		// pixel (240 + 0, 400 + 120) = (240, 520).
		Vector3 pixel = Camera.main.WorldToScreenPoint (g.transform.position);
		Host.Tap (pixel.x, pixel.y);
	}

	static void Tap (string name) {
		Tap (Get (name));
	}

	// The script's Update in a frame with no finger on the screen runs through without an error.
	static void UpdateWithoutTouch (string name) {
		// This is the first MonoBehaviour on the object. Transform, Renderer and AudioSource come
		// first, but they are not MonoBehaviours, so this is the script that Scenes.Script added.
		MonoBehaviour script = Get (name).GetComponent<MonoBehaviour> ();
		// Only a non-public Update is looked up. A public Update gives null here, and the
		// NullReferenceException that follows fails the assertion. It is called directly, so an
		// exception surfaces instead of being reported once by Application.
		Assert.Null (Record.Exception (() => script.GetType ().GetMethod ("Update", BindingFlags.Instance | BindingFlags.NonPublic).Invoke (script, null)));
	}

	static GameObject[] Cards () {
		// These are the card objects in the order Scenes.Game created them, row by row.
		return Get ("match").GetComponent<match> ().Go;
	}

	// From a new start, through the menu into a round of that level and mode.
	static void Play (string level, string mode, SystemLanguage language = SystemLanguage.English) {
		Host.Start (480, 800, language);
		Tap (level);
		Tap (mode);
		Host.Wait (1f);
		Tap ("langues");
	}

	// Finds every pair once the faces are hidden, after waiting the seconds given.
	static void Win (string level, string mode, float seconds) {
		Play (level, mode);
		Host.Wait (seconds);
		// Each face name is on exactly two cards, as RoundDeals asserts, so First and Last of a
		// group are the two cards of one pair.
		foreach (IGrouping<string, GameObject> pair in Cards ().GroupBy (c => c.name)) {
			Tap (pair.First ());
			Tap (pair.Last ());
		}
		// This gives the win time to reach the results scene, which the callers assert is level 1.
		Host.Wait (0.1f);
	}

	static GameObject[] Mismatch () {
		// Found pairs are tagged DONE, so this keeps only Untagged cards. Taking the Last card of
		// two face groups, such as grr and oh, gives two cards that do not match.
		GameObject[] two = Cards ().Where (c => c.tag == "Untagged").GroupBy (c => c.name).Take (2).Select (p => p.Last ()).ToArray ();
		Tap (two [0]);
		Tap (two [1]);
		return two;
	}

	[Fact]
	public void MenuPicksALevelAndAModeThenTheBarStartsTheGame () {
		Host.Start (480, 800, SystemLanguage.English);
		UpdateWithoutTouch ("menu");
		Tap ("facile");
		Assert.Contains ("aTexture", GUI.labels);
		// These are the asserted values of trouveWin, erreursMaxStatic and tempsMaxStatic for
		// facile.
		Assert.Equal (new[] { 3, 2, 10 }, new[] { match.trouveWin, match.erreursMaxStatic, (int)match.tempsMaxStatic });
		Host.Wait (1f);
		// Scenes places langues at y -5.6, so after a second it has moved up.
		Assert.True (Get ("langues").transform.position.y > -3.3f);
		Assert.DoesNotContain (GameObject.scene, g => g.name == "normale");
		Tap ("erreurs");
		float y = Get ("erreurs").transform.position.y;
		Host.Wait (1f);
		// Scenes places every object at z 5, so the tapped mode has moved to z 3.
		Assert.Equal (3f, Get ("erreurs").transform.position.z);
		Assert.NotEqual (y, Get ("erreurs").transform.position.y);
		Assert.True (Get ("texteT").active);
		Tap ("langues");
		// Level 2 is Game(3, 2).
		Assert.Equal (2, Application.loadedLevel);
		// GUI.labels holds only the labels of the last frame's OnGUI calls.
		Assert.Contains ("L O A D I N G", GUI.labels);
	}

	[Fact]
	public void MenuIgnoresTheBarBeforeAModeDifficileAndTheLiteModesOfNormale () {
		Host.Start (480, 800, SystemLanguage.English);
		// The bar and modes do not respond to difficile, so facile stays shown and temps stays
		// hidden.
		Tap ("difficile");
		Assert.True (Get ("facile").active);
		Assert.False (Get ("temps").active);
		Tap ("normale");
		Assert.Equal (new[] { 6, 3, 30 }, new[] { match.trouveWin, match.erreursMaxStatic, (int)match.tempsMaxStatic });
		Host.Wait (1f);
		Tap ("langues");
		Host.Wait (0.2f);
		// Tapping the bar with no mode chosen leaves the menu loaded.
		Assert.Equal (0, Application.loadedLevel);
		Assert.Equal ("errorsLite", Texture (Get ("erreurs")));
		Tap ("erreurs");
		Tap ("normal");
		Assert.False (Get ("texteT").active);
		Tap ("temps");
		Host.Wait (1f);
		Tap ("langues");
		// Level 3 is Game(3, 4), with 12 cards.
		Assert.Equal (3, Application.loadedLevel);
		Assert.Equal (12, Cards ().Length);
	}

	[Fact]
	public void MenuInfoThenBarAndTheBackButtonReloadTheMenu () {
		Host.Start (480, 800, SystemLanguage.English);
		Tap ("i");
		Assert.True (Get ("infos").active);
		Assert.Equal ("InfoTexture", Texture (Get ("langues")));
		// Pixel (240, 20) is world (0, -4.75) for a ray, or y 780 from the top for a GUI button.
		// The ray lies inside langues, which Scenes spans from y -6.8 to -4.4.
		Host.Tap (240f, 20f);
		Host.Wait (0.1f);
		Assert.False (Get ("infos").active);
		Tap ("facile");
		Host.Wait (1f);
		Host.Tap (240f, 20f);
		Host.Wait (0.1f);
		Assert.True (Get ("facile").active);
	}

	[Fact]
	public void FrenchTexturesAndStringsOnMenuResultsAndBuyScreens () {
		Host.Start (480, 800, SystemLanguage.French);
		Assert.Equal ("langueFR", Texture (Get ("langues")));
		Play ("facile", "temps", SystemLanguage.French);
		Assert.Contains ("C H A R G E M E N T", GUI.labels);
		Host.Wait (1f);
		Assert.Equal ("m e m o r i s e r", Text ("hud"));
		// By now the 10 seconds of facile have run out, so the results scene shows the loss.
		Host.Wait (14f);
		Assert.Equal ("perduFR", Texture (Get ("plan")));
		Assert.StartsWith ("Ton temps : ", Text ("textTemps"));
		Tap ("langue");
		Host.Wait (0.1f);
		Assert.Equal ("titleFR", Texture (Get ("title")));
	}

	[Fact]
	public void RoundDealsShowsHidesThenPairsWin () {
		Play ("facile", "erreurs");
		UpdateWithoutTouch ("match");
		Host.Wait (0.3f);
		// These three faces are the first three names of the list that Scenes gives match.texture.
		Assert.Equal (new[] { "grr", "grr", "oh", "oh", "uh", "uh" }, Cards ().Select (c => c.name).OrderBy (n => n));
		Assert.All (Cards (), c => Assert.Equal (c.name, Texture (c)));
		Host.Wait (4f);
		// After 4.3 seconds every face is hidden behind textureBase.
		Assert.All (Cards (), c => Assert.Equal ("textureBase", Texture (c)));
		GameObject[] pair = Cards ().Where (c => c.name == Cards () [0].name).ToArray ();
		Tap (pair [1]);
		// The first tap shows only the tapped card's face.
		Assert.Equal (new[] { "textureBase", pair [1].name }, pair.Select (Texture));
		Tap (pair [0]);
		Assert.All (pair, c => Assert.Equal ("DONE", c.tag));
		Assert.All (pair, c => Assert.Equal (c.name, Texture (c)));
		// This starts a new round from scene 0, so the found pair above has no effect.
		Win ("facile", "erreurs", 4.5f);
		Assert.Equal (1, Application.loadedLevel);
		Assert.Equal ("gagne", Texture (Get ("plan")));
	}

	[Fact]
	public void MismatchTurnsBackAfterASecondAndTheMistakeLimitLoses () {
		Play ("facile", "erreurs");
		Host.Wait (4.5f);
		GameObject[] two = Mismatch ();
		Assert.All (two, c => Assert.Equal (c.name, Texture (c)));
		// At 0.9 seconds the second card still shows its face, and by 1.1 seconds both are turned
		// back.
		Host.Wait (0.9f);
		Assert.Equal (two [1].name, Texture (two [1]));
		Host.Wait (0.2f);
		Assert.All (two, c => Assert.Equal ("textureBase", Texture (c)));
		Assert.Equal ("1 / 2", Text ("hud"));
		// The second mistake reaches the limit of 2, so the round is lost.
		Mismatch ();
		Host.Wait (0.1f);
		Assert.Equal (1, Application.loadedLevel);
		Assert.Equal ("perdu", Texture (Get ("plan")));
	}

	[Fact]
	public void TimeOverLosesAndTheMenuButtonGoesBack () {
		Play ("facile", "temps");
		Host.Wait (13.9f);
		Assert.Equal (2, Application.loadedLevel);
		// The loss lands between 13.9 and 14.1 seconds after the bar.
		Host.Wait (0.2f);
		Assert.Equal (1, Application.loadedLevel);
		Assert.Equal ("perdu", Texture (Get ("plan")));
		Assert.StartsWith ("Your time : ", Text ("textTemps"));
		Play ("facile", "temps");
		Tap ("menu");
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void HudShowsMemoriseGoCountdownMistakesAndSeconds () {
		Play ("facile", "temps");
		Host.Wait (0.5f);
		Assert.Equal ("m e m o r i s e", Text ("hud"));
		// The HUD shows "go !" at 4.1 seconds after the bar and shows 8 one second later.
		Host.Wait (3.6f);
		Assert.Equal ("go !", Text ("hud"));
		Host.Wait (1f);
		Assert.Equal ("8", Text ("hud"));
		Play ("facile", "erreurs");
		Host.Wait (0.1f);
		Assert.Equal ("0 / 2", Text ("hud"));
		// Records are stored under the level name followed by the mode name.
		PlayerPrefs.SetFloat ("facilenormal", 7.5f);
		Play ("facile", "normal");
		Host.Wait (0.1f);
		// 7.5 is shown as 7, so the seconds are cut rather than rounded.
		Assert.Equal ("Best time 7 secs", Text ("records"));
		Assert.False (Get ("records").active);
		Host.Wait (0.15f);
		Assert.All (Cards (), c => Assert.Equal ("textureBase", Texture (c)));
		Host.Wait (0.5f);
		for (int i = 0; i < 3; i++) {
			Mismatch ();
			Host.Wait (1.1f);
		}
		Assert.Equal ("4", Text ("hud"));
		Assert.Equal (60, Get ("hud").guiText.fontSize);
		Assert.Equal (Color.red, Get ("hud").guiText.material.color);
	}

	[Fact]
	public void ResultsShowTheWinAndARecordThenTheBuyScreen () {
		PlayerPrefs.DeleteAll ();
		Win ("facile", "normal", 1f);
		UpdateWithoutTouch ("gagneperdu");
		Assert.Equal ("gagne", Texture (Get ("plan")));
		Assert.Equal ("New Record !", Text ("textTemps"));
		// The best time uses match._temps with the format "#.##".
		Assert.Equal ("Best time : " + match._temps.ToString ("#.##"), Text ("textMeilleurTemps"));
		Tap ("langue");
		Assert.Equal (4, Application.loadedLevel);
	}

	[Fact]
	public void RecordsAreKeptPerLevelAndModeAndOnlyFasterWinsReplaceThem () {
		PlayerPrefs.DeleteAll ();
		Win ("facile", "normal", 2f);
		float record = PlayerPrefs.GetFloat ("facilenormal");
		Win ("facile", "normal", 3f);
		Assert.StartsWith ("Your time : ", Text ("textTemps"));
		// A slower win leaves the stored record as it was.
		Assert.Equal (record, PlayerPrefs.GetFloat ("facilenormal"));
		Win ("facile", "normal", 1f);
		Assert.Equal ("New Record !", Text ("textTemps"));
		Assert.True (PlayerPrefs.GetFloat ("facilenormal") < record);
		Win ("facile", "erreurs", 5f);
		Assert.Equal ("New Record !", Text ("textTemps"));
		// Each mode has its own key, so the first erreurs win is a record.
		Assert.Equal (match.temps, PlayerPrefs.GetFloat ("facileerreurs"));
		Play ("facile", "temps");
		Host.Wait (15f);
		// A loss stores nothing, and GetFloat gives 0 for a missing key.
		Assert.Equal (0f, PlayerPrefs.GetFloat ("faciletemps"));
	}

	[Fact]
	public void BuyOpensTheStorePageOrGoesBackToTheMenu () {
		TextWriter console = System.Console.Out;
		StringWriter output = new StringWriter ();
		// The stub's OpenURL writes the address to Console.Out, which is captured here.
		System.Console.SetOut (output);
		Host.Start (480, 800, SystemLanguage.English);
		// This loads the buy scene at once, without going through the results.
		Application.Load (4);
		UpdateWithoutTouch ("buy");
		Tap ("btnBuy");
		Assert.Contains ("market://details?id=com.example.memorygame", output.ToString ());
		Assert.Equal (0, Application.loadedLevel);
		Application.Load (4);
		Tap ("notBuy");
		Assert.Equal (0, Application.loadedLevel);
		System.Console.SetOut (console);
	}

	[Fact]
	public void SpritesStepTheLogoFrameAfterFrameRowAfterRowAndLoop () {
		Host.Start (480, 800, SystemLanguage.English);
		Material logo = Get ("logo").renderer.material;
		string frames = "";
		for (int i = 0; i < 5; i++) {
			frames += logo.mainTextureOffset + " ";
			Host.Wait (0.55f);
		}
		// The logo is a sheet of 2 by 2 frames, one frame every 0.5 seconds, sampled every 0.55
		// seconds. It steps across the top row, then the bottom row, then wraps back to the first
		// frame.
		Assert.Equal ("(0, 0.5) (0.5, 0.5) (0, 0) (0.5, 0) (0, 0.5) ", frames);
		// Each frame covers 1/2 of the sheet on each axis.
		Assert.Equal ("(0.5, 0.5)", logo.mainTextureScale.ToString ());
		// A sheet of one row, started at its second frame: the frame keeps the row's height, and the
		// loop comes back to that frame.
		Sprites sheet = new GameObject ("sheet").AddComponent<Sprites> ();
		sheet.tempsSprites = 0.5f;
		sheet.nbrSpritesParLigne = 2f;
		sheet.nbrColonnesSprite = 1f;
		sheet.startNumberSprite = 1f;
		sheet.stopNumberSprite = 2f;
		sheet.playOnStart = true;
		Host.Wait (1.2f);
		// After 1.2 seconds the sheet is back on its second frame (x 0.5), and with a single row
		// the scale's y is 1.
		Assert.Equal ("(0.5, 0) (0.5, 1)", sheet.renderer.material.mainTextureOffset + " " + sheet.renderer.material.mainTextureScale);
	}

	[Fact]
	public void MaterialColorizerColoursRedBlueAndYellow () {
		Host.Start (480, 800, SystemLanguage.English);
		Application.Load (1);
		// One frame runs the Awake, Start and Update of each MaterialColorizer.
		Application.Frame ();
		Assert.Equal (new[] { Color.red, Color.blue, Color.yellow }, new[] { "red", "blue", "yellow" }.Select (n => Get (n).renderer.material.color));
	}

	[Fact]
	public void GuiRatioFixerScalesTheHudByNativeOverScreenRatio () {
		Play ("facile", "temps");
		Host.Wait (0.1f);
		// 1.6666667 is 800 / 480, and the expected scale divides it by 0.6. The last argument is
		// the number of decimal places checked.
		Assert.Equal (1.6666667f / 0.6f, Get ("hud").transform.localScale.x, 4);
	}

	[Fact]
	public void FullSizeScalesTheBackgroundToTheScreen () {
		Host.Start (720, 1280, SystemLanguage.English);
		Vector3 scale = Get ("fond").transform.localScale;
		// 1.5 is 720 / 480 and 1.6 is 1280 / 800.
		Assert.Equal (new[] { 1.5f, 1.6f, 1.7f }, new[] { scale.x, scale.y, scale.z });
	}
}
