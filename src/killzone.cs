/*
 * Restarts the current scene as soon as anything enters this trigger.
 */
using UnityEngine;

public class killzone : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D other)
    {
        Application.LoadLevel(Application.loadedLevel);
    }



}
