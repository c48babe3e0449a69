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

			// The trigger then turns off, so the level fails once only.
			GameObject.Find("GameManager").GetComponent<GameManager>().LevelFailed();
			collider.enabled = false;
		}
	}
}
