/*
 * Bobs the object up and down between world heights 1.2 and 1.8 while upDown is true, starting
 * upward.
 */
using UnityEngine;

public class menu_moving : MonoBehaviour {
	
	public bool upDown;
	public bool descendre, monter;
	
	void Start()
	{
		monter = true;
	}
	
	void Update()
	{
		if (upDown == true)
		{
			if (monter == true)
			{
				transform.Translate(Vector3.up * Time.deltaTime);
				if (transform.position.y >= 1.8f)
				{
					monter = false;
					descendre = true;
				}
			}
			// Runs right after a flip above, so the turning frame also moves down.
			if (descendre == true)
			{
		    	transform.Translate(-Vector3.up * Time.deltaTime);
				if (transform.position.y <= 1.2f)
				{
					monter = true;
					descendre = false;
				}
			}
		}
	}
}
