/*
 * Counts colliders currently inside this trigger; zoomin and zoomout read big.
 */
using UnityEngine;

public class partofzoomout : MonoBehaviour {

	public int big;

	void OnTriggerEnter2D(Collider2D other) {
		big += 1;


	}
	
	void OnTriggerExit2D(Collider2D other) {
		
		big -= 1;	 
	}
	
}
