/*
 * Runs the level-complete panel. Start records progress, adds 1000 XP, shows the objective and XP,
 * may show an ad, resets the bus and freezes time. The button handlers then set time back to
 * normal speed and load the next level, the main menu or a replay. The ad-free flag is the "Ads"
 * key, set to 1 by the remove-ads purchase.
 */
using UnityEngine;
using UnityEngine.UI;
using GssAdSdk;
public class GameCompleteScript : MonoBehaviour {

    public Text objText;
	public Text xpText;

	// Use this for initialization
    void Start()
	{
        objText.text = PlayerPrefs.GetString("Objective");
        // The unlock count only grows when the player beats the newest unlocked level. For
        // example, with Selected Level 3 and Levels Unlocked 3, 4 > 3, so it becomes 4. Replaying
        // level 2 changes nothing.
        if (PlayerPrefs.GetInt("Selected Level") < 10)
        {
            if (PlayerPrefs.GetInt("Selected Level") + 1 > PlayerPrefs.GetInt("Levels Unlocked"))
            {
                PlayerPrefs.SetInt("Levels Unlocked", PlayerPrefs.GetInt("Levels Unlocked", 1) + 1);
            }
        }
             
		TenlogixAds.logScreen("Level "+    Application.loadedLevel+ " Complete");

        PlayerPrefs.SetInt("XP", PlayerPrefs.GetInt("XP") + 1000);
        // The "n0" format adds digit grouping with no decimals, so 12000 shows as "12,000" in
        // cultures that use commas.
        xpText.text = PlayerPrefs.GetInt("XP", 0).ToString("n0");

		if(PlayerPrefs.GetInt("Ads", 0) != 1)
		{
			ShowAds();
		}

        GameObject.FindGameObjectWithTag("Bus").SendMessage("ResetValues");

        // A near-zero time scale freezes gameplay behind the panel. Every button handler sets it
        // back to 1 before loading, because the time scale carries across scene loads.
        Time.timeScale = 0.000001f;

        
    }
	
    public void NextButtonClick()
	{	
        transform.root.audio.Play();

        GameConstants.wasInGamePlay = true;

        Time.timeScale = 1.0f;

        // Below level 10 the selected level moves ahead by one. At level 10 the player goes back
        // to level selection and nothing is logged.
        if (PlayerPrefs.GetInt("Selected Level") < 10)
        {
            PlayerPrefs.SetInt("Selected Level", PlayerPrefs.GetInt("Selected Level") + 1);
          
        }
        else
        {
            Application.LoadLevel("LevelSelectionScene");
            return;
        }
         
        
        TenlogixAds.logScreen("Next Level Button Click");
        print("selected level name from next ??"+PlayerPrefs.GetInt("Selected Level"));
        // The stored value was already incremented, so subtracting one gives the level just
        // finished. For example, 3 becomes 4, then 3 here, so Level9 loads. Finished levels other
        // than 1, 2 or 3 leave sceneToLoad as it was.
        int completedLevel = PlayerPrefs.GetInt("Selected Level");
        completedLevel--;
        if (completedLevel == 1)
        {
            GameConstants.sceneToLoad = "Level1";
        }
        else if (completedLevel == 2)
        {
            GameConstants.sceneToLoad = "Level6";
        }
        else if (completedLevel == 3)
        {
            GameConstants.sceneToLoad = "Level9";
        }
        
        Application.LoadLevel("Loading");
	}
	public void MainMenuButtonClick()
	{
        Time.timeScale = 1.0f;

        transform.root.audio.Play();
        GameConstants.sceneToLoad = "MainMenu";
		Application.LoadLevel("Loading");
	}
	public void RestartButtonClick()
	{
        Time.timeScale = 1.0f;


		TenlogixAds.logScreen("Level "+    Application.loadedLevel+ " Restart");
		transform.root.audio.Play();
        Application.LoadLevel(Application.loadedLevel);
	}


    public void ShowAds()
    {
        // Only the iPhone player shows an interstitial. The counter goes up on every call, on
        // every platform.
        if (GameConstants.AdShowTime % 2 == 0)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                AlternateAdCall.CallInterstitialAd("LevelSuccess");

            }
        }
        else
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                AlternateAdCall.CallInterstitialAd("LevelSuccess");

            }
        }

        GameConstants.AdShowTime++;
    }

}
