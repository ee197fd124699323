/*
 * Instantiates each entry of prefabs once, in array order, at most one per frame and spaced about
 * 0.05 seconds apart, then sets flag false so Update stops spawning.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WorldInit : MonoBehaviour {
	public GameObject[] prefabs;
	private float timer;
	private bool flag = true;
	private int iterPrefab;

	IEnumerator open() {


		yield return new WaitForSeconds(1);
	}

	// Use this for initialization
	void Start () {
		iterPrefab = 0;
	}
	
	// Update is called once per frame
	void Update () {
		timer -= Time.deltaTime;
		if (flag && (timer < 0)) {
			if (iterPrefab < prefabs.Length) {
				Instantiate (prefabs [iterPrefab]);
				// Adding to the timer instead of resetting it carries any overshoot forward: a
				// timer of -0.02 becomes 0.03, so the next spawn comes sooner.
				timer += .05f;
				iterPrefab++;
			} else {
				flag = false;
			}
		}
	}
}
