/*
 * Purchase screen: at start it swaps in French textures when the device language is French, and
 * each frame it raycasts the first new touch to react to the btnBuy and notBuy buttons. Both
 * buttons end by loading scene 0.
 */
using UnityEngine;

public class buy : MonoBehaviour {

	public GameObject notBuyBtn;
	public GameObject buyBtn;
	public GameObject title;
	public GameObject explain;
	public Texture titleFR;
	public Texture explainFR;
	public Texture buyBtnFR;
	public AudioClip bip;

	void Start(){
		if (Application.systemLanguage.ToString() == "French") {
			title.transform.renderer.material.mainTexture = titleFR;
			explain.transform.renderer.material.mainTexture = explainFR;
			buyBtn.transform.renderer.material.mainTexture = buyBtnFR;
			notBuyBtn.transform.renderer.material.mainTexture = buyBtnFR;
		}
	}

	void Update () {
		RaycastHit hit;
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) {
			Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
			if (Physics.Raycast (ray, out hit, 100.0F)) {
				// Taps landing on objects tagged INTERFACE do nothing, so those pieces act only as
				// decoration.
				if (hit.transform.tag != "INTERFACE") {
					if (hit.transform.name == "btnBuy") {
						audio.PlayOneShot (bip, 1.0f);
						// The store page is opened before scene 0 is requested, so the player
						// lands back on the menu after buying.
						Application.OpenURL ("market://details?id=com.example.memorygame");
						Application.LoadLevel (0);
					}
					if (hit.transform.name == "notBuy") {
						audio.PlayOneShot (bip, 1.0f);
						Application.LoadLevel (0);
					}
				}
			}
		}
	}
}
