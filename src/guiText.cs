/*
 * Drives the in-game HUD text. Each frame it shows match's countdown string, the whole seconds
 * elapsed in normal mode, or the error count over the allowed maximum. It turns the text large and
 * red when time or errors run high. At start it shows the saved best time, floored to whole
 * seconds, in normal mode only.
 */
using UnityEngine;

public class guiText : MonoBehaviour {

	private string erreursString;
	private string erreursMaxString;
	private float tempsNormal;
	private float tempsSave=0f;
	private int tempsSaveI;
	private string tempsSaveS;
	public GameObject records;

	void Start () {
		tempsSave = PlayerPrefs.GetFloat (match.niveau + match._modeJeu);
		tempsSaveI = Mathf.FloorToInt (tempsSave);
		tempsSaveS = tempsSaveI.ToString ();
		guiText.material.color = new Color32(61,10,16,255);
		erreursMaxString = match.erreursMaxStatic.ToString ();
		records.guiText.material.color = new Color32(61,10,16,255);
		if (match.jeuNormal) {
			if(match.french){
				records.guiText.text = "meilleur temps " + tempsSaveS; 
			}else{
			records.guiText.text = "Best time "+tempsSaveS+" secs"; 
			}
		}else{
			records.active = false;
		}
	}

	// Update is called once per frame
	void Update () {
		if (match.tempsModeP) {
			guiText.text = match.tempsString;
			// From 50 seconds after scene load the timed-mode text switches to large red.
			if (match._temps >= 50f) {
				guiText.fontSize = 60;
				guiText.material.color = Color.red;
			}
		} else {
		// During roughly the first 10 seconds (the reveal phase) the errors-free modes show
		// match's status string instead of a count.
		if (match._temps < 10f && !match.jeuNormal && match._modeJeu != "erreurs") {
			guiText.text = match.tempsString;
		} else {
			if(match.jeuNormal){
				tempsNormal = Mathf.FloorToInt(Time.timeSinceLevelLoad);
				records.active = false;
				guiText.text = tempsNormal.ToString();
			}else{
				erreursString = match.erreurs.ToString ();
				guiText.text = erreursString + " / " + erreursMaxString;
			}
		}
		// A third mistake makes the text large and red.
		if (match.erreurs >= 3) {
			guiText.fontSize = 60;
			guiText.material.color = Color.red;
		} 
		}
	}
}
