/*
 * After anything enters the trigger, moves the object down by f every 0.01 seconds; nothing here
 * cancels it.
 */
using UnityEngine;

public class spikedrop : MonoBehaviour {

	public float f;
	public float speed;
	
	
	
	
	void OnTriggerEnter2D(Collider2D other) {
		
		InvokeRepeating("john", 0, 0.01f);
	}
	
	void john() 
	{
		transform.position = new Vector2(GetComponent<Rigidbody2D>().transform.position.x, (GetComponent<Rigidbody2D>().transform.position.y) - f);
	}
}
