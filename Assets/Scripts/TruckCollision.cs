using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TruckCollision : MonoBehaviour
{
	bool isGameComplete ; // to avoid game ending twice

	public int LevelNumber;
	// Use this for initialization
	void Start ()
	{
		LevelNumber = PlayerPrefs.GetInt ("Selected Level");
	}

	IEnumerator callGameComplete ()
	{
		yield return new WaitForSeconds(1);

		GameObject.Find ("GameManager").GetComponent<GameManager> ().CheckEnd();
		print ("game completed !!!!!!!!!!!!!!!!!!!!!!!") ;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

void OnTriggerEnter(Collider other) { // will be called if any other collider enters this trigger
		Debug.Log("collider name in trigger detection "+  other.collider.name);

		if(other.collider.name == "CubeLevelDest"+LevelNumber && !isGameComplete )
			{
				transform.GetComponent<BoxCollider>().enabled = false;
				isGameComplete = true;
				StartCoroutine(callGameComplete ());
			}
	
 	}


}
