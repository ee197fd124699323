/*
 * Guides the player along a route. Each entry of markers is a parent whose MarkerBihaviour
 * children are visited in child order. SetIterMark sets state 1. The next Update then activates
 * the route, aims Arrow and caches the current marker, and from there state 2 advances it each
 * frame. A station child is passed once its flagComplite is set, and any other child once the
 * player is within 30 units horizontally. Passed children are hidden, and after the last one the
 * route is hidden and state returns to 0.
 */
using UnityEngine;

public class MarkersBihaviour : MonoBehaviour {

	public static MarkersBihaviour	instance;

	public Transform[] 				markers;
	public Transform 				tPlayer;
	float 							lastDist;
	/// <summary>
	/// Index of the child currently being approached within markers[currMarker].
	/// </summary>
	int 							markIter;

	// 1 - Just settings
	// 2 - In the middle
	// 0 - Off
	int 							state;
	int 							currMarker;

	MarkerBihaviour 				markBih;

	// Use this for initialization
	void Start () 
	{
		instance = this;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (state == 1) 
		{	
			markers[currMarker].gameObject.SetActive (true);
			Arrow.instance.tar = markers [currMarker].GetChild (markIter+1);

			markBih = markers [currMarker].transform.GetChild (markIter).GetComponent<MarkerBihaviour>();

			state=2;
		}

		if (state == 2)
		{
			// Height is dropped so only horizontal distance counts; for example, a player at
			// (3,5,4) and a marker at (0,0,0) give 5.
			Vector3 plPos = new Vector3 (tPlayer.transform.position.x, 0, tPlayer.transform.position.z);
			Vector3 marPos = markers [currMarker].transform.GetChild (markIter).position;
			marPos = new Vector3 (marPos.x, 0, marPos.z);
			lastDist = (marPos - plPos).magnitude;

			if (markBih.flagStation) 
			{
				if (markBih.flagComplite) 
				{
					// Past the last child the route is switched off below.
					if (markIter < markers [currMarker].transform.childCount - 1)
						Arrow.instance.tar = markers [currMarker].GetChild (markIter + 1);
					markers [currMarker].transform.GetChild (markIter).gameObject.SetActive (false);

					// With 3 children, passing child 2 makes markIter 3, so no marker is cached
					// and the route ends below.
					markIter++;

					if (markIter < markers [currMarker].transform.childCount)
						markBih = markers [currMarker].transform.GetChild (markIter).GetComponent<MarkerBihaviour> ();

					if (markIter >= markers [currMarker].childCount) 
					{
						print ("P2");

						state = 0;
						markers [currMarker].gameObject.SetActive (false);

						markIter = 0;
					}
				}
			}
			else
			{
				if(lastDist < 30)
				{
					if (markIter < markers [currMarker].transform.childCount - 1)
						Arrow.instance.tar = markers [currMarker].GetChild (markIter + 1);
					markers [currMarker].transform.GetChild (markIter).gameObject.SetActive (false);
					
					markIter++;
					
					if (markIter < markers [currMarker].transform.childCount)
						markBih = markers [currMarker].transform.GetChild (markIter).GetComponent<MarkerBihaviour> ();
	
					if (markIter >= markers [currMarker].childCount) 
					{
						print ("P1");

						state = 0;
						markers [currMarker].gameObject.SetActive (false);
		
						markIter = 0;
					}
				}
			}
		}
	}

	/// <summary>
	/// Restarts route i from its first child, reactivating every child and clearing its
	/// flagComplite; the route parent itself is activated in Update.
	/// </summary>
	public void SetIterMark(int i)
	{
		print ("SetIterMark(" + i + ")");

		currMarker = i;

		state = 1;
		markIter = 0;

		for (int o = 0; o < markers [currMarker].childCount; o++)
		{
			GameObject ob = markers [currMarker].GetChild (o).gameObject;
			ob.SetActive (true);
			ob.GetComponent<MarkerBihaviour>().flagComplite = false;
		}
	}

	/// <summary>
	/// Hides and resets the children of the current route but leaves state and markIter untouched.
	/// </summary>
	public void OffCurrMark()
	{
		for (int o = 0; o < markers [currMarker].childCount; o++)
		{
			GameObject ob = markers [currMarker].GetChild (o).gameObject;
			ob.SetActive (false);
			ob.GetComponent<MarkerBihaviour>().flagComplite = false;
		}
	}
}
