/*
 * Loads the scene named nextLevel after 0.1 seconds when one is set, and initialises Unity Ads on
 * supported platforms.
 */
using UnityEngine;

using UnityEngine.Advertisements;
public class SplashManager : MonoBehaviour {

    public string nextLevel;
    void Start()
    {
        if (nextLevel != string.Empty)
        {
            Invoke("NextLevel", 0.1f);
        }

        if (Advertisement.isSupported)
        {
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
        }
    }

    void NextLevel()
    {
        Application.LoadLevel(nextLevel);
    }
    
}
