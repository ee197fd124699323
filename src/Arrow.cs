using UnityEngine;

public class Arrow : MonoBehaviour {

	public static Arrow instance;
	public Transform tar;

	void Awake () {
		instance = this;
	}

	// Turns to face the next marker.
	void Update () {
		if (tar != null) {
			transform.LookAt (tar);
		}
	}
}
