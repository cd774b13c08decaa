/*
 * While exactly one collider is in the linked zone, enlarges the camera toward size 25.
 */
using UnityEngine;

public class zoomout : MonoBehaviour {

	int big;
	public GameObject john;


	void Update () {
		big = john.GetComponent<partofzoomout>().big;

		if (big == 1 && GetComponent<Camera>().orthographicSize < 25) // back
		{
			GetComponent<Camera>().orthographicSize += 0.25f;
		}

		
	}

}
