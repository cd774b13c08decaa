/*
 * Slides the object right by speed on every physics step.
 */
using UnityEngine;
using System.Collections;

public class spikes : MonoBehaviour {

	public float f;
	public float speed;


	void FixedUpdate()
	{
		// The coroutine waits only inside itself, so the move below runs at once each step.
		StartCoroutine (john (f));
		transform.position = new Vector2(GetComponent<Rigidbody2D>().transform.position.x + speed, GetComponent<Rigidbody2D>().transform.position.y);

	}

	IEnumerator john(float f)
	{
		yield return new WaitForSeconds (f);
	}
}
