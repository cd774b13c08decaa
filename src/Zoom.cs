/*
 * Zooms the orthographic camera with the scroll wheel in 0.25 steps per frame, stopping at sizes 8
 * and 25.
 */
using UnityEngine;

public class Zoom : MonoBehaviour {
	
	

	// Update is called once per frame
	void Update () {
		if (Input.GetAxis("Mouse ScrollWheel") < 0 && GetComponent<Camera>().orthographicSize < 25) // back
		{
			GetComponent<Camera>().orthographicSize += 0.25f;
		}

		if (Input.GetAxis("Mouse ScrollWheel") > 0 && GetComponent<Camera>().orthographicSize > 8) // forward
		{
			GetComponent<Camera>().orthographicSize -= 0.25f;
		}
	
	}
}
