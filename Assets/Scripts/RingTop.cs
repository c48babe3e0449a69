/*
 * Records in topDone that a collider tagged CarCollider has entered this trigger.
 */
using UnityEngine;

public class RingTop : MonoBehaviour {

	public bool topDone;

	void OnTriggerEnter(Collider Col)
	{
		if (Col.tag == "CarCollider")
		{
			topDone = true;
		}
	}
}
