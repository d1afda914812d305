/*
 * Runs one round of the pairs game. Awake copies the settings the menu left in static fields,
 * resets the counters and gives each card in Go a random name drawn without replacement from a
 * level-sized list of paired names. Start shows each card's matching texture and hides them all
 * after tempsMontre seconds. Update counts time and turns touches into first picks, matches and
 * mismatches using the ON, ON2 and DONE tags. It loads scene 1 with statut set to gagne or perdu,
 * which the result screen reads from the static fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

class match : MonoBehaviour {
	
	private string nomGo;
	private string nomGo2;
	private string nomGoSave;
	public Texture textureBase;
	private bool isShowing = false;
	private bool attente = false;
	/// <summary>
	/// Pairs needed to win, set by the menu (3 on facile, 6 on normale).
	/// </summary>
	public static int trouveWin = 0;

	public Texture[] texture = new Texture[1];

	/// <summary>
	/// Seconds since the memorise phase ended, negative while the cards are still shown; _temps
	/// below is seconds since scene load.
	/// </summary>
	public static float temps;
	public static float _temps;
	public static int trouve = 0;
	public static int erreurs = 0;
	public static int erreursMaxStatic;
	public int erreursMax;
	public static bool tempsModeP = false;
	public bool jeuNormalP;
	public static string tempsString;
	public static string statut;
	public static float tempsMaxStatic;
	public static bool jeuNormal = false;
	public static string niveau;
	public static string _modeJeu;
	private string _niveau;
	private int randomR = 0;
	public bool tempsMode;
	public float tempsMax;
	private float tempsShowMax;
	private float temps10count;
	private int compteur;
	private bool startCount = false;
	private bool nomGoOn = false;
	public static float tempsCache = 1.0f;
	public static float tempsMontre = 10f;
	public static bool french = false;
	public AudioClip bip;
	private Texture nomTexOn;
    /// <summary>
    /// Awake renames these cards, and a texture is found for a card only when the texture's name
    /// equals the card's name.
    /// </summary>
    public GameObject[] Go = new GameObject[4];

	void Awake(){
		_niveau = niveau;
		tempsMode = tempsModeP;
		jeuNormalP = jeuNormal;
		if (tempsMode) {
			trouve = 0;
			erreurs = 0;
			tempsMax = tempsMaxStatic;
			tempsString = null;
		} else {
			trouve = 0;
			erreurs = 0;
			if(jeuNormal){
				// Normal mode lifts the error limit to 1000; the loss check in Update also skips
				// normal mode.
				erreursMaxStatic = 1000;
			}else{
			erreursMax = erreursMaxStatic;
			}
		}
		// Each name appears twice so every drawn name forms a pair: 10 pairs for difficile, 6 for
		// normale, 3 for facile. Cards beyond the list's size keep their scene names because of
		// the Count checks.
		List<string> nomGoBase = new List<string>(); 
		nomGoBase.Add("grr");
		nomGoBase.Add("grr");
		nomGoBase.Add("uh");
		nomGoBase.Add("uh");
		nomGoBase.Add("oh");
		nomGoBase.Add("oh");
		nomGoBase.Add("happy");
		nomGoBase.Add("happy");
		nomGoBase.Add("robocop");
		nomGoBase.Add("robocop");
		nomGoBase.Add("girl");
		nomGoBase.Add("girl");
		nomGoBase.Add("moustache");
		nomGoBase.Add("moustache");
		nomGoBase.Add("triple");
		nomGoBase.Add("triple");
		nomGoBase.Add("vamp");
		nomGoBase.Add("vamp");
		nomGoBase.Add("design");
		nomGoBase.Add("design");

		List<string> nomGoBase2 = new List<string>(); 
		nomGoBase2.Add("grr");
		nomGoBase2.Add("grr");
		nomGoBase2.Add("happy");
		nomGoBase2.Add("happy");
		nomGoBase2.Add("robocop");
		nomGoBase2.Add("robocop");
		nomGoBase2.Add("girl");
		nomGoBase2.Add("girl");
		nomGoBase2.Add("moustache");
		nomGoBase2.Add("moustache");
		nomGoBase2.Add("triple");
		nomGoBase2.Add("triple");

		List<string> nomGoBase3 = new List<string>(); 
		nomGoBase3.Add("grr");
		nomGoBase3.Add("grr");
		nomGoBase3.Add("uh");
		nomGoBase3.Add("uh");
		nomGoBase3.Add("oh");
		nomGoBase3.Add("oh");
         
		// Each card takes a random remaining name, which is then removed; with 6 names left,
		// Random.Range(0,6) returns an index from 0 to 5.
		foreach (GameObject go in Go) {
			if(_niveau == "facile"){
				// The level also sets how long the cards stay revealed: 4, 6 or 10 seconds.
				tempsMontre = 4;
				if(nomGoBase3.Count > 0){
					randomR = Random.Range(0,nomGoBase3.Count);
					go.transform.name = nomGoBase3 [randomR];
					nomGoBase3.RemoveAt(randomR);
				}
			}
			if(_niveau =="normale"){
				tempsMontre = 6;
				if(nomGoBase2.Count > 0){
					randomR = Random.Range(0,nomGoBase2.Count);
					go.transform.name = nomGoBase2 [randomR];
				nomGoBase2.RemoveAt(randomR);
				}
			}
			if(_niveau == "difficile"){
				tempsMontre = 10;
				if(nomGoBase.Count > 0){
				randomR = Random.Range(0,nomGoBase.Count);
				go.transform.name = nomGoBase [randomR];
				nomGoBase.RemoveAt(randomR);
				}
			}else{

			}
		   }
        }
	void Start () {
		StartCoroutine (ShowAllMtl ());
	} 
	void Update ()
    {	
		// Example: with tempsMontre 6, at 8 s after load temps is 2 and _temps is 8.
		temps = Time.timeSinceLevelLoad - tempsMontre;
		_temps = Time.timeSinceLevelLoad;
		if (_temps <= tempsMontre) {
			compteur = Mathf.FloorToInt (_temps);
			if(french){
			tempsString = "m e m o r i s e r";
			}else{
			tempsString = "m e m o r i s e";
			}
		}
		if (_temps >= tempsMontre && !startCount) {
			tempsString = "go !";
		}
		// Timed-mode countdown: with tempsMax 30 and temps 12.4 the text shows floor(17.6) = 17.
		if (temps <= tempsMax && tempsModeP && startCount) {
			compteur = Mathf.FloorToInt (tempsMax - temps);
			tempsString = compteur.ToString ();
		}
		if (temps >= tempsMax && tempsModeP && startCount) {
			temps = 0f;
			Application.LoadLevel (1);
			statut = "perdu";
		}
		ShowAllMtl ();
       	RaycastHit hit;
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) {
		Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
		if (Physics.Raycast (ray, out hit, 100.0F)) { // on lance un rayon en reel a chaque clic/appui
			if (hit.transform.tag != "INTERFACE") {
					if (hit.transform.tag == "MENU") {
						audio.PlayOneShot (bip, 1.0f);
						Application.LoadLevel (0);
					}
					// Picks are accepted only after HideAllMtl has covered the cards.
					if (isShowing) {
						string nomGoClick = hit.transform.name;
						// First pick of a pair: the card is tagged ON and its face revealed.
						// attente blocks every branch while a mismatched pair is still on show.
						if (!nomGoOn && hit.transform.tag != "DONE" && hit.transform.tag != "ON" && !attente) {
							audio.PlayOneShot (bip, 1.0f);
							nomGoSave = hit.transform.name;
							print ("save du nom du Go : " + nomGoSave);
							hit.transform.tag = "ON";
							nomGoOn = true;
							//on passe par le boolean nomGoOn pour laisser le temps
							//a l'utilisateur de voir et retenir les surfaces deja connues.
							checkMtl (nomGoClick);
						} else if (nomGoClick == nomGoSave && hit.transform.tag == "ON" && !attente) {
							//on click sur le meme gameobject, il ne se passe rien.
							print ("archi");
							nomGoOn = true;
						} else if (nomGoClick == nomGoSave && nomGoOn && hit.transform.tag != "ON" && !attente) {
							// Second card carries the same name as the first: it gets the
							// remembered texture, both cards become DONE so they can't be picked
							// again, and the pair count rises.
							audio.PlayOneShot (bip, 1.0f);
							//Bravo, les 2 gameobjects ont la meme surface !
							print ("identiques");
							hit.transform.renderer.material.mainTexture = nomTexOn;
							nomGoOn = false;
							nomTexOn = null;
							GameObject Select = GameObject.FindGameObjectWithTag ("ON");
							Select.transform.tag = "DONE";
							hit.transform.tag = "DONE";
							//win
							trouve = trouve + 1;
							// Reaching trouveWin wins, e.g. the third pair on facile.
							if (trouve == trouveWin) {
								statut = "gagne";
								Application.LoadLevel (1);
							}
						} else if (nomGoClick != nomGoSave && nomGoOn && hit.transform.tag != "DONE" && !attente) {
							//pas les memes noms, on renvoie la 2em texture stockée

							print("pas les memes noms : "+nomGoClick+" != "+nomGoSave);
							// Mismatch: the second card is tagged ON2 and revealed, an error is
							// counted, and ShowDuringTime hides both cards after tempsCache
							// seconds.
							nomGo2 =hit.transform.name;
							audio.PlayOneShot (bip, 1.0f);
							hit.transform.tag = "ON2";
							checkMtl2 (nomGo2);
							nomGoOn = false;
							erreurs = erreurs + 1;
							StartCoroutine (ShowDuringTime ());
							//lose
							if (erreurs == erreursMax && !tempsMode && !jeuNormal) {
								statut = "perdu";
								Application.LoadLevel (1);
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Reveals the card tagged ON with the texture named nomGo and keeps that texture in nomTexOn,
	/// which a matching second pick copies onto its own card.
	/// </summary>
	void checkMtl(string nomGo){

		foreach (Texture nomTex in texture) {
			if (nomTex.name == nomGo) {
				GameObject nomGoo = GameObject.FindGameObjectWithTag ("ON");
				nomGoo.renderer.material.mainTexture = nomTex;
				nomTexOn = nomTex;
			}
		}
	}
	/// <summary>
	/// Reveals the card tagged ON2, but only when some card in Go carries that name.
	/// </summary>
	void checkMtl2(string nomGo){
        foreach (GameObject go in Go){
		if (go.name == nomGo) {
				foreach (Texture nomTex in texture) {
				if(nomTex.name == nomGo){
						GameObject nomGoo = GameObject.FindGameObjectWithTag ("ON2");
						nomGoo.renderer.material.mainTexture = nomTex;
				}
					}
				}
			}
		}
	/// <summary>
	/// Keeps the mismatched pair visible for tempsCache seconds with attente set, then untags both
	/// cards and restores the back texture. The cards are looked up before the wait, while their
	/// tags still identify them.
	/// </summary>
	IEnumerator ShowDuringTime(){
    		GameObject GOselect = GameObject.FindGameObjectWithTag("ON");
			GameObject GOselect2 = GameObject.FindGameObjectWithTag("ON2");
			checkMtl (nomGo);
			attente = true;
    		yield return new WaitForSeconds(tempsCache);
			GOselect.transform.tag = "Untagged";
			GOselect2.transform.tag = "Untagged";
			GOselect.renderer.material.mainTexture = textureBase;
			GOselect2.renderer.material.mainTexture = textureBase;
			attente = false;
			nomGoSave = null;
			nomGo2 = null;
			nomGo =null;
		}

	/// <summary>
	/// After 0.2 s this shows each card's face. In normal mode the faces stay hidden and
	/// tempsMontre shrinks to 0.1 s. One HideAllMtl is started per card with a matching texture,
	/// and each of them covers all cards.
	/// </summary>
	IEnumerator ShowAllMtl()
	{
		yield return new WaitForSeconds(0.2f);
        foreach (GameObject Gos in Go) {
				foreach (Texture nomTex in texture) {
					if (nomTex.name == Gos.name) {
						if(jeuNormal){
							tempsMontre = 0.1f;
						}else{
						Gos.renderer.material.mainTexture = nomTex;
						}
						StartCoroutine(HideAllMtl());
					}
				}
			}
		}

		/// <summary>
		/// After tempsMontre seconds this covers every card and opens play by setting startCount
		/// and isShowing.
		/// </summary>
		IEnumerator HideAllMtl()
		{
			yield return new WaitForSeconds(tempsMontre);
        foreach (GameObject Gos in Go) {
				Gos.renderer.material.mainTexture = textureBase;
			}
			startCount = true;
			isShowing = true;
		}
}
