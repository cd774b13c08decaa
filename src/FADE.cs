/*
 * Fades a sprite from opaque to clear at start, then fades it back in once the linked checkpoint
 * sets its k to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class FADE : MonoBehaviour {
	
	public byte r; 
	public byte g;
	public byte b;
	public byte f = 255;
	public GameObject og;
	
	int k;
	// Use this for initialization
	void Awake () {
		
		InvokeRepeating("albert", 0, 0.005f);
	}
	
	// Update is called once per frame
	void Update () {
		
		GetComponent<SpriteRenderer>().color = new Color32(r, g, b, f);	
		k = og.GetComponent<checkpoint>().k;

		if (k == 1)
		{
			InvokeRepeating("john", 0, 0.05f);
			
		}
		
		
	}
	void john()
	{
		if (f < 255)
		{
			// Stops the fade-out so it no longer works against this fade-in on f.
			CancelInvoke("albert");			
			f++;
		}
		
	}
	void albert()
	{
		if (f > 0)
		{
			f--;
		}
		
	}
}
