/*
 * Marks this object to survive scene loads so it persists across levels.
 */
using UnityEngine;

public class live : MonoBehaviour {

	void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
	}
}
