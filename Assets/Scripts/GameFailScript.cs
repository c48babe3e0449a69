/*
 * Runs the level-failed panel. It shows the objective, logs the failure, may show an ad and
 * freezes time. Its buttons set time back to normal speed and either load the main menu through
 * the Loading scene or reload the current level.
 */
using UnityEngine;
using UnityEngine.UI;
using GssAdSdk;
public class GameFailScript : MonoBehaviour {

    public Text objText;

	// Use this for initialization
	void Start () {
        objText.text = PlayerPrefs.GetString("Objective");
		TenlogixAds.logScreen("Level "+    Application.loadedLevel+ " failed");
		if(PlayerPrefs.GetInt("Ads", 0) != 1)
		{
			ShowAds();
		}		

        // Near-zero time scale pauses play while the panel is up. Both buttons reset it to 1
        // before loading a scene.
        Time.timeScale = 0.00001f;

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
		TenlogixAds.logScreen("Level "+    Application.loadedLevel+ " Failed Restart");
		transform.root.audio.Play();
        Application.LoadLevel(Application.loadedLevel);
	}

    
    public void ShowAds()
    {
        // Only iPhone builds request the interstitial, but AdShowTime is incremented on every
        // call.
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
