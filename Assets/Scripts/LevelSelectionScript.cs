/*
 * Drives the level-selection screen. Start reads how many levels are unlocked and updates the
 * level buttons. A level click writes that level's objective, bus-stop count, passenger count and
 * time limit into PlayerPrefs, where the gameplay and result scenes read them. It then loads the
 * Loading scene after a short delay. The four per-level arrays run in parallel: entry n-1 belongs
 * to level n, and each holds ten entries.
 */
using UnityEngine;
using System.Collections;
using GssAdSdk;
public class LevelSelectionScript : MonoBehaviour {

    private int totalUnlockedLevels;
    public GameObject watchAdsButton;
    public Transform objectiveDialogs;
    private int selectedLevel;

    /// <summary>
    /// Entry n-1 is copied into the "Objective" key for level n, and both result panels show it.
    /// </summary>
    private string[] missionObjectives = new string[]
    {
                                   "Pick up worker and drop him at construction area."
                                   ,"construction needed in the city , pick up the workers and lead them towards location."
                                   ,"Pick up workers and help them locate the construction area."
                                   ,"construction needed in the city , pick up the workers and lead them towards location."
                                   ,"Pick up workers and help them locate the construction area. 5"

                                   , "Pick up Cops and drop them at Police Station 6"
                                   , "Pick up Cops and drop them at Crime Scene 7"
                                   , "Pick up Cops and drop them at Police Station"
                                   , "Pick up Cops and drop them at Accident Scene"
                                   , "Pick up Cops and drop them at Police Station",
    };

    private int[] busStops = new int[]
    {
        1,1,2,1,1,
        3,1,4,2,5
    };
    private int[] passengers = new int[]
    {
         1,2,4,3,1,
         6,3,7,5,11
    };
    private int[] time = new int[]
    {
        300,300,320,320,280,
        205,220,220,210,280
    };
	// Use this for initialization
	void Start () {
        // Defaults to 1, so on a first run only level 1 counts as unlocked.
        totalUnlockedLevels = PlayerPrefs.GetInt("Levels Unlocked",1);
        CheckUnlockedLevels();
		TenlogixAds.logScreen("Level Selection Scene");
        TenlogixAds.getBanner("LevelSelection" , TenlogixAds.BannerTopLeftPosition , true);

	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void CheckUnlockedLevels()
    {
        Transform levelsParent = transform.FindChild("Levels");
        // Child 0 is never touched here. For each child i from 1 up to the unlocked count minus
        // one, its first child is deactivated. With 3 unlocked, children 1 and 2 change.
        for (int i = 1; i < 10; i++)
        {
            if (i < totalUnlockedLevels)
            {
                Transform levelObj = levelsParent.GetChild(i);
                levelObj.GetChild(0).gameObject.SetActive(false);
            }
        }
    }
    void ButtonsAnimation()
    {
        Transform levelsParent = transform.FindChild("Levels");
        // Slides the ten level buttons into three rows by local y over 0.4 s. Children 0–3 go to
        // 144, 4–7 to -23 and 8–9 to -185.
        for (int i = 0; i < 10; i++)
        {
            float levelYpos = 144;
            if (i <= 3)
            {
                levelYpos = 144;
            } else if(i <= 7)
            {
                levelYpos = -23;
            } else
            {
                levelYpos = -185;
            }
            iTween.MoveTo(levelsParent.GetChild(i).gameObject, iTween.Hash("y", levelYpos, "time", 0.4f, "islocal", true));
        }
    }
    public void WatchAdButtonClick()
    {

    }
    public void BackButtonClick()
    {
        TenlogixAds.destroyBanners();
        audio.Play();
        Application.LoadLevel("MainMenu");
    }

    public void LevelButtonClick(int levelNum)
    {
        // Banners are removed and the click sound plays even when the level turns out to be locked
        // and the method returns.
        TenlogixAds.destroyBanners();
        audio.Play();
        if (levelNum > totalUnlockedLevels)
        {
            return;
        }
        print("lecell is ?? "+levelNum);
        selectedLevel = levelNum;
        PlayerPrefs.SetInt("Selected Level" , levelNum);
        GetLevelData();
        // Removes the persistent menu music that MainMenuScript created, before gameplay starts.
        Destroy(GameObject.FindGameObjectWithTag("Music"));
        GameConstants.sceneToLoad = "Level1";
        TenlogixAds.getInterestitial("Loading");
        // The two-second delay gives the interstitial requested above time before the Loading
        // scene starts.
        StartCoroutine(wait());
        
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(2f);
        Application.LoadLevel("Loading");
    }

    public void GetLevelData()
    {
        // The index is selectedLevel - 1, so only values from 1 to 10 fit the arrays. For example,
        // level 6 gives index 5: 3 stops, 6 passengers, 205.
        selectedLevel = PlayerPrefs.GetInt("Selected Level", 1);
        PlayerPrefs.SetInt("Selected Level", selectedLevel);
        PlayerPrefs.SetString("Objective", missionObjectives[selectedLevel - 1]);
        PlayerPrefs.SetInt("Bus Stops Count", busStops[selectedLevel - 1]);
        PlayerPrefs.SetInt("Passengers Count", passengers[selectedLevel - 1]);
        PlayerPrefs.SetInt("Level Time", time[selectedLevel - 1]);
    }
    public void incentivizeUsers()
    {
       
    }
    private void OnApplicationPause(bool pause)
    {

    }
    private void OnApplicationResume()
    {

    }
    private void OnApplicationQuit()
    {
        Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
        // Passes app shutdown on to the ad SDK.
        TenlogixAds.onApplicationQuit();
    }
}
