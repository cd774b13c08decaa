/*
 * Tints this sprite from the parent controller's palette. It uses the ground colours while color
 * is 1 and the sky colours while color is -1.
 */
using UnityEngine;

public class colorchanger : MonoBehaviour {
	
	float color;


	// Update is called once per frame
	void Update () {
		
		// controller stores color as an int, and here it is compared as a float. Any value other
		// than 1 or -1 leaves the tint unchanged.
		color = GetComponentInParent<controller>().color;
		
		byte r = GetComponentInParent<controller>().groundr;
        byte g = GetComponentInParent<controller>().groundg;
        byte b = GetComponentInParent<controller>().groundb;
        byte a = GetComponentInParent<controller>().grounda;

        byte r2 = GetComponentInParent<controller>().skyr;
        byte g2 = GetComponentInParent<controller>().skyg;
        byte b2 = GetComponentInParent<controller>().skyb;
        byte a2 = GetComponentInParent<controller>().skya;
		
		
		// controller tints its own sprite the other way round, so this sprite shows the opposite
		// palette to the player.
		if (color == 1)
		{
			GetComponent<SpriteRenderer>().color = new Color32(r, g, b, a);
		}
		else if (color == -1)
		{
			GetComponent<SpriteRenderer>().color = new Color32(r2, g2, b2, a2);
		}
	}
	
}
