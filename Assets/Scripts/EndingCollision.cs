using UnityEngine;

public class EndingCollision : MonoBehaviour {

	GameManager GM;
	// Use this for initialization
	void Start () {
		GM = GameObject.Find ("GameManager").GetComponent<GameManager> ();
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider coll)
	{

		if (coll.tag == "CarCollider") {
			// The flags make each manager check run once only, even if the car enters the trigger
			// again.
			if (GM.TimerStart) {
				GM.TimerStart = false;
				GM.CheckAVGSpeed ();
			}
			
			if (GM.LapTimeCheck) {
				GM.LapTimeCheck = false;
				GM.CheckLapEnd ();
			}
			
			// The trigger then turns off, so the level ends once only.
			GM.CheckEnd ();
			collider.enabled = false;

				}

	}

	void checkLevelEnd()
	{
		GM.CheckEnd ();
		GameObject.Find ("Main Camera").GetComponent<rotateAroundCamera> ().enabled = false;


	}
}
