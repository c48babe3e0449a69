/*
 * Hides the object assigned to GamePlayUI when DisableGamePlayUI is called.
 */
using UnityEngine;

public class UIManager : MonoBehaviour {

	public GameObject GamePlayUI;

	public void DisableGamePlayUI()
	{
		GamePlayUI.SetActive(false);
	}
}
