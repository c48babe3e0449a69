using UnityEngine;

public class LoadingScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Application.LoadLevel(GameConstants.sceneToLoad);
	}
}
