/*
 * Colors the object's material once at start, chosen by its name.
 */
using UnityEngine;

public class MaterialColorizer : MonoBehaviour {
	
	private string nomGo;
	
	void Start()
	{
		nomGo = transform.name;
		// Names other than these three change nothing.
		switch(nomGo)
		{
			case "red":
				transform.renderer.material.color = Color.red;
				break;
			case "blue":
				transform.renderer.material.color = Color.blue;
				break;
			case "yellow":
				transform.renderer.material.color = Color.yellow;
				break;
		}
	}
}
