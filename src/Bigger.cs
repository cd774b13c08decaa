/*
 * Flips this body's gravity direction whenever any collider enters its trigger.
 */
using UnityEngine;

public class Bigger : MonoBehaviour {

	public float speed;


	void OnTriggerEnter2D(Collider2D other) {
		GetComponent<Rigidbody2D> ().gravityScale *= (-1f);
	}

	
}
