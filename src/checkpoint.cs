/*
 * Door trigger: on entry it drops its sorting order and removes the paired door's checkpoint. On
 * exit it destroys whatever left, sets k, and loads the next scene.
 */
using UnityEngine;

public class checkpoint : MonoBehaviour {

	public int k;
	public GameObject otherdoor;


	void Awake () {
		k = -1;
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		GetComponent<SpriteRenderer>().sortingOrder = -20;
		Destroy(otherdoor.GetComponent<checkpoint>());
	}
		
	void OnTriggerExit2D(Collider2D other)
	{
		Destroy(other.gameObject);
		// k = 1 is the signal FADE polls for; Awake starts it at -1.
		k = 1;
		Invoke ("nxt", 1);
	}

	void nxt()
	{
		Application.LoadLevel(Application.loadedLevel + 1);

	}
}
