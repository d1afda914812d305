using UnityEngine;

public class full_size : MonoBehaviour {

	private float largeurX;
	private float largeurY;

	// Use this for initialization
	void Start () {
		// Scale is relative to a 480x800 layout, e.g. a 720x1280 screen gives 1.5 by 1.6.
		largeurX = Screen.width/480.0f;
		largeurY = Screen.height/800.0f;
		transform.localScale = new Vector3(largeurX,largeurY,1.7f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
