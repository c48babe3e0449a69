using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsSample : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Survives scene loads so a pending ad wait is not cut off.
        DontDestroyOnLoad(gameObject);
        // Initialize the Ads service
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void ShowUnityVideo()
    {
        StartCoroutine(ShowAdWhenReady());
    }

    // function to show video ads when it is loaded
    IEnumerator ShowAdWhenReady()
    {
        // Checks once per frame and waits with no time limit until an ad is ready.
        while (!Advertisement.isReady())
        {
            yield return null;
        }

        Advertisement.Show();
    }
}
