using GSSAndroidInApp;// in app purchase library
using UnityEngine;

/// <summary>
///this script handles bus clicks in the main menu
///some packs are locked so these packs should be unlocked with a google play in app purchase (buy,ok)
///the locked buses are for the view without selecting or let the user know that these buses are locked
///This Script won't allow the user to select the locked buses without a pop up to make an in app purchase
/// </summary>

public class busClicks : MonoBehaviour ,  GSSAndroidInApp.IinAppPurchaseEvents {
	public GameObject Pack1,Pack2,Pack3,buses;
	// Use this for initialization

        public GameObject lockedImg;
        static bool purchaseSuccess;

	void Start () 

	{	
		Pack1.GetComponent<DialogButton>().TouchDown_Click_Event += BusClicked;
		Pack2.GetComponent<DialogButton>().TouchDown_Click_Event += BusClicked;
		Pack3.GetComponent<DialogButton>().TouchDown_Click_Event += BusClicked;
		lockedImg.SetActive(false);
	}

	public void  BusClicked (GameObject sender)

	{ 
		print ("asd ?? "+sender.name) ;
		//get name of clicked pack as this name determines pack's id
		PlayerPrefs.SetInt("PackSelected",int.Parse(sender.name)); 



		if(!purchaseSuccess && sender.name!="1")
			AndroidInAppPurchases.PurchaseItem("YOUR_IN_APP_PRODUCT_ID",this); // pop up confirmation dialogue(buy,ok) to purchase this bus

		else 
		{
			//go to level selection scene
			Application.LoadLevel("LevelSelectionScene");
		}

	}

	#region In App Billing Callbacks
	public void PurchaseSuccessful(string id )//on successfull purchase
	{
		purchaseSuccess=true;
		//unlock 5 levels in this pack
		PlayerPrefs.SetInt("Levels Unlocked",5);

		//unlock all buses in this pack

		for(int i =1 ;i<=buses.transform.childCount ;i++ )
		{
			PlayerPrefs.SetInt("Bus"+i ,1 );
		}

		lockedImg.SetActive(false);

		PlayerPrefs.SetInt("Selected Bus",1);
		PlayerPrefs.SetInt("Selected Bus",2);
		PlayerPrefs.SetInt("Selected Bus",3);
		
			}
		
	#endregion

	
	// Update is called once per frame
	void Update ()

	{
		
	}

}
