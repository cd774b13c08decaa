/*
 * Fades a sprite in while something is inside the trigger and back out after it leaves.
 */
using UnityEngine;
using UnityEngine.UI;

public class wordAppear : MonoBehaviour {

	byte f;

	public byte r; 
	public byte g;
	public byte b;



	void Update () {
		GetComponent<SpriteRenderer>().color = new Color32(r, g, b, f);	

	}

	void OnTriggerEnter2D(Collider2D other)
	{
		
		CancelInvoke("albert");
		InvokeRepeating("john", 0, 0.01f);


	}
	
	void OnTriggerExit2D(Collider2D other)
	{
		InvokeRepeating("albert", 0, 0.01f);
	}

	void john()
	{
		if (f < 255)
		{
			
			// 255 is a multiple of 5, so starting from 0 the alpha lands exactly on 255 and 0
			// without wrapping.
			f += 5;
		}
		
	}
	void albert()
	{
		CancelInvoke("john");

		if (f > 0)
		{
			f -= 5;
		}
		
	}

}
