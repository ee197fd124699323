// Stand-in for the third-party car-physics asset on the bus. The scripts use only enabled and antiRoll;
// there is no car physics here: the host moves the bus.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
	public float antiRoll;
}
