/*
 * Stores driving input from UI button handlers (steering, gas, gear, brake, camera) in public
 * fields for other code to read; the gear methods also move the gear handle graphic, and nothing
 * updates per frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour {
	public float isAccelerate;
    public bool isBraking;
	public int CamPos;
	public GameObject UI_LevelObjective;
	public GameObject UI_MilkSlider;
	public GameObject UI_GearHandle;
	public float SteerValue;
	public GameObject HUDImage;
	public float gearNo;
	// Use this for initialization
	void Start () {
		isAccelerate = 0.0f;
		isBraking = false;
	}

    // Update is called once per frame
	void Update () {
       
	}
	
	public void SteerRight()
	{
		// Level index 10 uses full steering (±1); every other level uses half (±0.5).
		if (Application.loadedLevel == 10) {
			SteerValue = 1.0f;
		} else {
			SteerValue = 0.5f;
		} 
	}
	public void SteerLeft()
	{
		if (Application.loadedLevel == 10) {
			SteerValue = -1.0f;
		} else {
			SteerValue = -0.5f;
		} 
	}
	
		
	public void SteerIdle()
	{
		SteerValue = 0.0f;
	}
	
	public void HitGasDown()
	{
		gearNo=1.0f;
	}
	
	public void HitGasUp()
	{
		gearNo=0.0f;
	}

	public void Gear_Drive()
	{
		isAccelerate = 1.0f;

		// The handle keeps x at 24.8; its y is 48.7 for drive, -7.5 for neutral and -64.3 for
		// reverse.
		UI_GearHandle.GetComponent<RectTransform>().localPosition = new Vector3 (24.8f, 48.7f, 0.0f);
	}

	public void Gear_N()
	{
		isAccelerate = 0.0f;
		UI_GearHandle.GetComponent<RectTransform>().localPosition = new Vector3 (24.8f, -7.5f, 0.0f);
	}
	public void Gear_Reverse()
	{
		isAccelerate = -1.0f;
		UI_GearHandle.GetComponent<RectTransform>().localPosition = new Vector3 (24.8f, -64.3f, 0.0f);
	}
	
	public void isBrake(bool brake)
	{
		isBraking = brake;
	}
	
	public void ReverseButton()
	{
		// gearNo is 1 from HitGasDown, 0 from HitGasUp and -1 here.
		gearNo=-1.0f;
	}
	
	public void ChangeCamera(){
		// CamPos alternates 0 and 1, and any other value becomes 0.
		this.CamPos = (this.CamPos == 0 ? 1: 0);
		HUDImage.SetActive(!HUDImage.activeSelf);
	}
}
