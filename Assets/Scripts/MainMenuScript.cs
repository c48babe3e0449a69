/*
 * Runs the main menu. It makes sure exactly one persistent music object exists, hides the
 * remove-ads button once ads are removed, and handles the menu buttons. It also takes purchase and
 * network callbacks. A successful purchase sets the "Ads" key to 1, which the result panels check
 * before showing ads. The network callbacks start the ad SDK, with fetched data or null.
 */
using UnityEngine;
using System.Collections;
using GSSAndroidInApp;
using GssAdSdk;
public class MainMenuScript : GSSNetworkHandlerDelegate , IinAppPurchaseEvents
{
    public GameObject music;
    public GameObject LoadingImg;

    public GameObject rateUsDialog;
    public GameObject removeAdsButton;
    // Use this for initialization
    void Start()
    {
        Application.targetFrameRate = 60;
        // The object is created only when none named "Music" exists, so coming back to the menu
        // does not start a second copy.
        if (!GameObject.Find("Music"))
        {
            GameObject tempMusic = Instantiate(music, Vector3.zero, Quaternion.identity) as GameObject;
            // The clone takes the prefab's name without "(Clone)", so it can be found by that name
            // later.
            tempMusic.name = music.name.Replace("(Clone)", string.Empty);
        }
        // Keeps the music playing across scene loads. LevelSelectionScript destroys it when a
        // level starts.
        DontDestroyOnLoad(GameObject.Find("Music"));

        if (PlayerPrefs.GetInt("Ads", 0) == 1)
        {
            removeAdsButton.SetActive(false);
        }
        else
        {
            TenlogixAds.logScreen("MainMenu");
        }
    }

    void ShowRateUsDialog()
    {
        // The dialog stays hidden once "rateus" is 1, which the like button sets.
        if (PlayerPrefs.GetInt("rateus", 0) == 0)
        {
            rateUsDialog.SetActive(true);
        }
    }

    public void StartButtonClick()
    {
        
        audio.Play();
        TenlogixAds.logScreen("Rate Button click");
        // Shows a loading image during the interstitial and the three-second wait before the
        // bus-selection scene loads.
        LoadingImg.SetActive(true);
        AlternateAdCall.CallInterstitialAd("LevelSelection");
        StartCoroutine(wait());
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(3);
        Application.LoadLevel("BusSelectionScene");
    }

    public void LikeItButton_OnClickListener()
    {
        audio.Play();
        PlayerPrefs.SetInt("rateus", 1);
        // Saves right away so the rated flag survives even if the app is closed while the external
        // link is open.
        PlayerPrefs.Save();
        Application.OpenURL("https://store.example/apps/details?id=com.example.app");
    }
    public void FBlikeButton_OnClickListener()
    {
        audio.Play();
        TenlogixAds.logScreen("FBLike");
        Application.OpenURL("https://social.example/studio");

    }
    public void MoreButton_OnClickListener()
    {
        audio.Play();
        Application.OpenURL("https://store.example/apps/developer?id=studio");
    }

    public void BusButton_OnClickListener()
    {
        audio.Play();
        Application.LoadLevel("BusSelectionScene");
    }

    //<< In App Purchase Services >>
    public void RemoveAdsButton()
    {
        // The product ID is the Android package name plus ".removeads".
        handlerIAPItem(AdNetworkID_Android.PACKAGE_NAME + ".removeads");

    }

    public void PurchaseSuccessful(string Id)
    {

        PlayerPrefs.SetInt("Ads", 1);
        removeAdsButton.SetActive(false);
        TenlogixAds.removeAllAds();

    }
    public void handlerIAPItem(string id)
    {
        AndroidInAppPurchases.PurchaseItem(id, this);

    }
    public override void NetworkCallFailure(string errorMsg)
    {
        // On failure the SDK is still started, with null data.
        TenlogixAds.init(null);
    }

    public override void NetworkCallSuccess(string data)
    {
        TenlogixAds.init(data);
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
        TenlogixAds.onApplicationQuit();
    }

}
