/*
 * Shows the end-of-game result. It reads the outcome, times and mode that match left in its static
 * fields and picks the win or loss picture and texts in English or French. A better time is stored
 * in PlayerPrefs under the level name joined with the mode name. Each frame, a tap on the object
 * named langue loads scene 4.
 */
using UnityEngine;

public class gagneperdu : MonoBehaviour {

	public GUIStyle gStyle;
	public Texture gagne;	
	public Texture perdu;	
	public Texture gagneFR;	
	public Texture perduFR;

	private float tempsSave = 0f;
	private float _tempsSave;
   private float _tempsFait;
	private float temps;
	private string _temps;
	private string _tempsFaitS;
	private string _tempsSaveS;
	public GameObject plan;
	public GameObject textTemps;
	public GameObject textMeilleurTemps;
	public AudioClip bip;
	private string nouveauRecord = "New Record !";
	private string tonTemps = "Your time : ";
	private string meilleurTemps = "Best time : ";

	// Use this for initialization
	void Start () {
		print (match.niveau + match._modeJeu);
		if (match.french) {
			gagne = gagneFR;
			perdu = perduFR;
			nouveauRecord = "Nouveau Record !";
			tonTemps = "Ton temps : ";
			meilleurTemps = "Meilleur temps : ";
		}
		// GetFloat returns 0 when no record exists yet, so 0 is treated below as no record.
		tempsSave = PlayerPrefs.GetFloat (match.niveau + match._modeJeu);
		_tempsFait = match._temps;
		_tempsSave = tempsSave;
		temps = match.temps;
		// "#.##" prints at most two decimals, e.g. 12.345 becomes "12.35"; a value of 0 formats as
		// an empty string.
		_tempsFaitS = _tempsFait.ToString ("#.##");
		_tempsSaveS = _tempsSave.ToString ("#.##");
		_temps = temps.ToString ("#.##");
		if (match.statut == "gagne") {
			textTemps.active = true;
			textMeilleurTemps.active = true;
			// Normal mode scores the whole time since the game scene loaded (match._temps); other
			// modes score match.temps, which leaves out the memorise phase.
			if(match.jeuNormal){
				textTemps.guiText.text = tonTemps +_tempsFaitS;
				textMeilleurTemps.guiText.text = meilleurTemps + _tempsSaveS;
				// Example: a 20.5 s run against a saved 25 s, or against no save, shows the
				// new-record text and overwrites the stored best with 20.5.
				if (_tempsFait < _tempsSave || _tempsSave==0f) {
					textTemps.guiText.text = nouveauRecord;
					textMeilleurTemps.guiText.text = meilleurTemps + _tempsFaitS;
					PlayerPrefs.SetFloat (match.niveau + match._modeJeu, _tempsFait);
				}
			}else{
				textTemps.guiText.text = tonTemps +_temps;
				textMeilleurTemps.guiText.text = meilleurTemps + _tempsSaveS;
				if (temps < _tempsSave || _tempsSave==0f) {
					textTemps.guiText.text = nouveauRecord;
					textMeilleurTemps.guiText.text = meilleurTemps + _temps;
					PlayerPrefs.SetFloat (match.niveau + match._modeJeu, temps);
				}
			}
			plan.renderer.material.mainTexture = gagne;
		} else {
			// On a loss in normal mode the texts keep whatever the scene gave them; in other modes
			// only the player's time is shown.
			if(match.jeuNormal){
				textTemps.active=true;
				textMeilleurTemps.active = true;
			}else{
				textTemps.guiText.text = tonTemps + _tempsFaitS;
				textTemps.active = true;
				textMeilleurTemps.active = false;
			}
			plan.renderer.material.mainTexture = perdu;
		}
	}

	void Update(){
		RaycastHit hit;
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) {
			Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
			if (Physics.Raycast (ray, out hit, 100.0F)) {
				if (hit.transform.tag != "INTERFACE") {
					if (hit.transform.name == "langue") {
						audio.PlayOneShot (bip, 1.0f);
						Application.LoadLevel (4);
					}
				}
			}
		}
	}
}
