/*
 * While exactly one collider is in the linked zone, shrinks the camera toward size 15.
 */
using UnityEngine;

public class zoomin : MonoBehaviour {


	int big;
	public GameObject albert;

	void Update () {
		big = albert.GetComponent<partofzoomout>().big;

		if (big == 1 && GetComponent<Camera>().orthographicSize > 15) // forward
		{
			GetComponent<Camera>().orthographicSize -= 0.25f;
		}
	}
}
