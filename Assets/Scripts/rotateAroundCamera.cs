/*
 * Orbits the camera around target by facing it and sliding right 5 units per second. One second
 * in, it disables the object's second MonoBehaviour.
 */
using UnityEngine;

public class rotateAroundCamera : MonoBehaviour
{
	public Transform target;

	void Start()
	{
		Invoke("MoveCamera",1f);
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt(target);
		transform.Translate(Vector3.right*Time.deltaTime*5f);
	}
	void MoveCamera()
	{
		MonoBehaviour[] scripts = gameObject.GetComponents<MonoBehaviour>();

		scripts[1].enabled = false;   

	}
}
