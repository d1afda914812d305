/*
 * Rescales the object's width once at start so art made for m_NativeRatio keeps its proportions.
 */
using UnityEngine;

public class GuiRatioFixer : MonoBehaviour {

	public float m_NativeRatio = 1.6666667f;
	
	void Start() {
		float currentRatio = (float)Screen.width / Screen.height;
		Vector3 newScale = transform.localScale;
		newScale.x *= m_NativeRatio / currentRatio;
		transform.localScale = newScale;
	}
}
