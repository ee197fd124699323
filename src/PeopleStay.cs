/*
 * Starts the named idle animation on this object's Animation component once at startup.
 */
using UnityEngine;

public class PeopleStay : MonoBehaviour
{
	void Start()
	{
		GetComponent<Animation> ().Play ("Idle_Combat_Base");
	}
}
