using UnityEngine;

public class WaterTriggerLose : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter(Collider col) {
		// Only a collider tagged exactly "Player" makes the player lose; anything else that falls in is destroyed.
		if (col.tag == "Player") {
			gGame.instance.Lose1 ();
		} else {
			Destroy (col.gameObject);
		}
	}
}
