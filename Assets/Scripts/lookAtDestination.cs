using UnityEngine;

//find destination cube of selected level from the whole location hierarchy and look at it
public class lookAtDestination : MonoBehaviour
{

		public GameObject destination;

		// Use this for initialization
		void Start ()
		{
			int LevelIndex = PlayerPrefs.GetInt ("Selected Level");
			destination = GameObject.Find ("LevelsPositions").transform.GetChild (LevelIndex - 1).GetChild (0).gameObject;
		}
	
		// Update is called once per frame
		void Update ()
		{
			print ("name of is ?? " + GameObject.Find ("LevelsPositions").transform.GetChild (0));
			transform.LookAt (destination.transform.position);
	
		}
}
