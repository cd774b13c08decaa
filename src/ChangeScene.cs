/*
 * Exposes a public method that loads a scene by its build index.
 */
using UnityEngine;

public class ChangeScene : MonoBehaviour {

	public void ChangeToScene(int sceneToChangeTo) {
		Application.LoadLevel(sceneToChangeTo);
		
	}
	
}
