/*
 * Draws a LineRenderer segment from this marker to tNext, one unit below both points, and exposes
 * the flags MarkersBihaviour reads to decide when this marker is passed.
 */
using UnityEngine;

public class MarkerBihaviour : MonoBehaviour {

	public Transform tNext;
	LineRenderer line;

	public bool flagStation;
	public bool flagComplite;

	// Use this for initialization
	void Start () {
		line = GetComponent<LineRenderer> ();

		if (tNext != null) 
		{
			line.SetPosition (0, transform.position + Vector3.down);
			line.SetPosition (1, tNext.position + Vector3.down);
		}
		else 
		{
			line.SetPosition (1, transform.position + Vector3.down);
		}

		// This check runs after the branch above, so an inactive tNext overrides it and shrinks
		// the line to zero length at this marker.
		if (tNext == null || !tNext.gameObject.activeSelf) 
		{
			line.SetPosition (0, transform.position + Vector3.down);
			line.SetPosition (1, transform.position + Vector3.down);
		}
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnDrawGizmos()
	{
		if (line == null)
			line = GetComponent<LineRenderer> ();
		else if (tNext != null) 
		{
			line.SetPosition (0, transform.position + Vector3.down);
			line.SetPosition (1, tNext.position + Vector3.down);
		}
	}
}
