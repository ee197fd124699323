/*
 * Makes the passenger prefabs reachable through instance, which Awake sets.
 */
using UnityEngine;

public class StorageBihaviour : MonoBehaviour {

	public static StorageBihaviour instance;
	// префабы пассажиров
	public GameObject[] prefsPiple;

	void Awake () {
		instance = this;
	}
}
