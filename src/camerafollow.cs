using UnityEngine;

public class camerafollow : MonoBehaviour {

	public Transform player;
	public Vector3 offset;

	// Update is called once per frame
	void Update () {
		// Z is taken from offset alone so the camera keeps its own depth.
		transform.position =  new Vector3(player.position.x + offset.x, player.position.y + offset.y, offset.z);
	}
}
