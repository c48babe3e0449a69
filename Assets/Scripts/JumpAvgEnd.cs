using UnityEngine;

public class JumpAvgEnd : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider colobj)
	{
		print ("JUMP END CHeck "+colobj.tag);
		if (colobj.tag == "CarCollider") {
	
			// Looks up the manager on every entry, so this needs an active object named
			// "GameManager" in the scene.
			GameObject.Find("GameManager").GetComponent<GameManager>().CheckAVGSpeed();
		}
	}
}
