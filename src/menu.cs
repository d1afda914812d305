/*
 * Main menu. The first tap on most objects slides the langues panel up and hides the info button.
 * A level button (facile or normale) writes the scene index, pair target, time limit and error
 * limit into match's static fields. A mode button (erreurs, normal or temps) sets the mode flags
 * and brings that button forward. Tapping langues then loads the chosen scene. The name of the
 * last tapped object stays in goSaveName and is handled by the switch every frame. OnGUI draws the
 * loading screen and a back button.
 */
using UnityEngine;

public class menu : MonoBehaviour {

	public GUIStyle skinG;
	private bool chargement = false;
	public GameObject erreurs;
	public GameObject temps;
	public GameObject normal;
	public GameObject logo;
	public Texture logoFR;
	public GameObject texteT;
	public GameObject facile;
	public GameObject normale;
	public GameObject difficile;
	public Texture difficileFR;
	public Texture langueFR;
	public Texture erreursFR;
	public Texture tempsFR;
	public Texture normaleFR;
	public Texture textTFR;
	public Texture facileTFR;
	public GameObject infos;
	public GameObject InfoButton;
	public Texture facileT;
	public Texture normaleT;
	public Texture difficileT;
	public Texture InfoTexture;
	public Texture gtexure;
	public Texture errorsLite;
	public Texture erreursLiteFR;
	public Texture normalTLite;
	public Texture normalLiteFR;
	/// <summary>
	/// Stays "aucun" until a mode is chosen, and the langues button only starts a game after that.
	/// </summary>
	private string modeJeu = "aucun";
	public AudioClip bip;
	public Texture2D aTexture;
	private int bounce;
	private int loadLevelX;
	private string chargementN;
	private string goSelectName;
	private string goSaveName;
	public GameObject langues;
	private bool moveLangues = false;
	private bool first = false;
	private bool second =false;
	private bool iOn = false;
	private bool showBack = false;

	void Awake(){
		// Sets match.french, which the game and result scenes read for their texts.
		if (Application.systemLanguage.ToString () == "French") {
			match.french = true;
			logo.transform.renderer.material.mainTexture = logoFR;
			facile.transform.renderer.material.mainTexture = difficileFR;
			normale.transform.renderer.material.mainTexture = difficileFR;
			difficile.transform.renderer.material.mainTexture = difficileFR;
			langues.transform.renderer.material.mainTexture = langueFR;
			erreurs.transform.renderer.material.mainTexture = erreursFR;
			temps.transform.renderer.material.mainTexture = tempsFR;
			normal.transform.renderer.material.mainTexture = normaleFR;
			chargementN = "C H A R G E M E N T";
			facileT = facileTFR;
		} else {
			match.french = false;
			chargementN = "L O A D I N G";
		}
	}

	void Start () {
		print (Application.systemLanguage.ToString ());
		first = true;
		// These defaults are restored on each visit to the menu; the level cases below override
		// the time limit.
		match.tempsMaxStatic = 15f;
		match.tempsMontre = 10f;
		match.tempsCache = 1f;
	}
	void Update () {
	 // Moves the panel up at 3 units per second until it passes y = -3.26.
	 if (langues.transform.position.y <= -3.26f && moveLangues) {
			langues.transform.Translate (Vector3.up * Time.deltaTime*3f,Space.World);
	 }

		// A mode case set this on the previous frame, so the panel is reset and goSaveName
		// cleared; a mode case therefore runs once, while a level case keeps running each frame
		// until another object is tapped.
		if (second) {
			langues.transform.position = new Vector3 (langues.transform.position.x, -5.6f, langues.transform.position.z);
			langues.transform.renderer.material.mainTextureOffset = new Vector2(0f,-0.6f);
			second = false;
			print(second);
			goSaveName = null;
		}
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) {
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
			if (Physics.Raycast (ray, out hit, 100.0F)) { // on lance un rayon en reel a chaque clic/appui
				if (hit.transform.tag != "INTERFACE") {
					audio.PlayOneShot (bip, 1.0f);
					// The first tap on anything other than langues or i reveals the panel and the
					// back button, once only.
					if (first && hit.transform.name != "langues" && hit.transform.name != "i") {
						langues.transform.position = new Vector3 (langues.transform.position.x, -5.6f, langues.transform.position.z);
						langues.transform.renderer.material.mainTextureOffset = new Vector2 (0f, -0.3f);
						moveLangues = true;
						first = false;
						InfoButton.active = false;
						showBack = true;
					}
					// While the info page is open, tapping langues reloads the menu.
					if (hit.transform.name == "langues" && iOn == true) {
						Application.LoadLevel (0);
					}
					goSaveName = hit.transform.name;
					print (goSaveName);
					print (second);
				}	
			}
		}
		switch (goSaveName) {
		case "facile":
			// Scene index to load: 2 for facile, 3 for normale.
			loadLevelX = 2;
			Destroy(facile);
			Destroy(normale);
			Destroy(difficile);
			erreurs.active = true;
			normal.active = true;
			temps.active = true;
			match.niveau = "facile";
			match.trouveWin = 3;
			match.tempsMaxStatic = 10f;
			texteT.renderer.material.mainTexture = facileT;
			// In errors mode, facile ends after 2 mistakes.
			match.erreursMaxStatic = 2;
			break;
		case "normale":
			loadLevelX = 3;
			Destroy(facile);
			Destroy(normale);
			Destroy(difficile);
			erreurs.active = true;
			normal.active = true;
			temps.active = true;
			match.niveau = "normale";
			match.trouveWin = 6;
			match.tempsMaxStatic = 30f;
			match.erreursMaxStatic = 3 ;
			texteT.renderer.material.mainTexture = facileT;
			if(match.niveau == "normale"){
				// On normale the normal and erreurs buttons are retagged INTERFACE, so taps on
				// them are ignored and only the timed mode can be picked; they also switch to
				// their lite textures.
				normal.tag = "INTERFACE";
				erreurs.tag = "INTERFACE";
				if(Application.systemLanguage.ToString() == "French"){
					normal.renderer.material.mainTexture = normalLiteFR;
					erreurs.renderer.material.mainTexture = erreursLiteFR;
				}else{
						normal.renderer.material.mainTexture = normalTLite;
						erreurs.renderer.material.mainTexture = errorsLite;
				}
			}
			break;
		case "erreurs":
			second = true;
			// The chosen mode button moves to z 3 and the others to z 6, and only the chosen one
			// gets menu_moving.upDown set to true.
			normal.transform.position = new Vector3(normal.transform.position.x, normal.transform.position.y, 6f);
			erreurs.transform.position = new Vector3(erreurs.transform.position.x, erreurs.transform.position.y, 3f);
			temps.transform.position = new Vector3(temps.transform.position.x, temps.transform.position.y, 6f);
			erreurs.GetComponent<menu_moving>().upDown = true;
			normal.GetComponent<menu_moving>().upDown = false;
			temps.GetComponent<menu_moving>().upDown = false;
			match.tempsModeP = false;
			modeJeu = "erreurs";
			match._modeJeu = modeJeu;
			match.jeuNormal = false;
			moveLangues = true;
			Destroy(logo);
			// The vertical offset chooses which part of texteT's texture shows: 0 for erreurs,
			// 0.3333 for normal, 0.6666 for temps.
			texteT.renderer.material.mainTextureOffset = new Vector2(0f,0f);
			texteT.active = true;
			break;
		case "normal":
			second = true;
			normal.transform.position = new Vector3(normal.transform.position.x, normal.transform.position.y, 3f);
			erreurs.transform.position = new Vector3(erreurs.transform.position.x, erreurs.transform.position.y, 6f);
			temps.transform.position = new Vector3(temps.transform.position.x, temps.transform.position.y, 6f);
			erreurs.GetComponent<menu_moving>().upDown = false;
			normal.GetComponent<menu_moving>().upDown = true;
			temps.GetComponent<menu_moving>().upDown = false;
			modeJeu = "normal";
			match._modeJeu = modeJeu;
			match.jeuNormal = true;
			match.tempsModeP = false;
			moveLangues = true;
			Destroy(logo);
			texteT.renderer.material.mainTextureOffset = new Vector2(0f,0.3333f);
			texteT.active = true;
			break;
		case "temps":
			second = true;
			normal.transform.position = new Vector3(normal.transform.position.x, normal.transform.position.y, 6f);
			erreurs.transform.position = new Vector3(erreurs.transform.position.x, erreurs.transform.position.y, 6f);
			temps.transform.position = new Vector3(temps.transform.position.x, temps.transform.position.y,3f);
			erreurs.GetComponent<menu_moving>().upDown = false;
			normal.GetComponent<menu_moving>().upDown = false;
			temps.GetComponent<menu_moving>().upDown = true;
			match.tempsModeP = true;
			modeJeu = "temps";
			match._modeJeu = modeJeu;
			match.jeuNormal = false;
			moveLangues = true;
			Destroy(logo);
			texteT.renderer.material.mainTextureOffset = new Vector2(0f,0.6666f);
			texteT.active = true;
			break;
		// langues acts as the start button once a mode is picked, and chargement makes OnGUI cover
		// the screen with the loading text; if no level was tapped, loadLevelX is still 0 and
		// scene 0 loads.
		case"langues" :
			if (modeJeu != "aucun"){
				chargement = true;
				Application.LoadLevel (loadLevelX);
			}
			break;
		// Info page: hides the level buttons, shows infos and puts the whole InfoTexture on the
		// langues panel; iOn makes the next langues tap return to the menu.
		case"i" :
			facile.active = false;
			difficile.active = false;
			normale.active = false;
			infos.active = true;
			langues.transform.renderer.material.mainTexture = InfoTexture;
			langues.transform.renderer.material.mainTextureOffset = new Vector2(0,0);
			langues.transform.renderer.material.mainTextureScale = new Vector2(1f,1f);
			iOn = true;
			break;
		default : 
			break;
		}
	}
	
	void OnGUI(){
			if (chargement) {
				GUI.Box(new Rect(0, 0, Screen.width, Screen.height),chargementN, skinG);
			}
		// A 128-pixel button centred horizontally whose top sits 64 pixels above the screen
		// bottom, so only its upper half is on screen.
		if (showBack && GUI.Button (new Rect (Screen.width / 2 - 64, Screen.height - 64, 128, 128), aTexture, skinG)) {
			Application.LoadLevel (0);
			audio.PlayOneShot (bip, 1.0f);
		}
	}
}
