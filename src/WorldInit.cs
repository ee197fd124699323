using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WorldInit : MonoBehaviour {
	public GameObject[] prefabs;
	private float timer;
	private bool flag = true;
	private int i;

	IEnumerator open() {


		yield return new WaitForSeconds(1);
	}

	// Use this for initialization
	void Start () {
		i = 0;
	}
	
	// Update is called once per frame
	void Update () {
		timer -= Time.deltaTime;
		if (flag && (timer < 0)) {
			if (i < prefabs.Length) {
				Instantiate (prefabs [i]);
				// Adding, not resetting, carries frame overshoot forward; at most one piece spawns
				// per frame.
				timer += .05f;
				i++;
			} else {
				flag = false;
			}
		}
	}
}
