using UnityEngine;

public class RingEnd : MonoBehaviour {

	public GameObject RingtopObject;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void OnTriggerEnter(Collider Col)
	{

		// A ring counts only after its top trigger is done, so a car entering only the end does
		// not score.
		if (Col.tag == "CarCollider" && RingtopObject.GetComponent<RingTop>().topDone==true) 
		{
			print("RingEnd");
			GameObject.Find("GameManager").GetComponent<GameManager>().RingPassed();


		}
	}
}
