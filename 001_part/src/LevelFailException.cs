using UnityEngine;

public class LevelFailException : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider colobj)
	{
		if (colobj.tag == "CarCollider") 
		{

			// Each car entry calls LevelFailed again, with no flag to stop repeats.
			GameObject.Find("GameManager").GetComponent<GameManager>().LevelFailed();
		}
	}
}
