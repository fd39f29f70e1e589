/*
 * Drives three interstitial ad flows through one InterstitialAdControl created in Start. The first
 * loads and shows in a single call. The other two preload an ad, show a loading object, and show
 * the ad only after the loaded event sets its flag. The event handlers check the placement string
 * to decide whether to return to the demo scene or show the game-over popup and load again.
 */
using UnityEngine;
using SDK.Api;

public class GamePlay : MonoBehaviour
{
    public GameObject loadingTH2;
    public GameObject loadingTH3;

    private InterstitialAdControl interAdControl;

    /// <summary>
    /// Set by HandleAdLoaded and cleared after showing, so each load lets the ad be shown at most
    /// once.
    /// </summary>
    private bool isLoadedBackToMenu;
    private bool isLoadedGameOver;

    public void loadAndShowAdsTH1()
    {
        interAdControl.loadAndShowAds("play_game");
    }

    public void loadAdsTH2()
    {
        interAdControl.loadAds("back_to_menu");
        loadingTH2.SetActive(true);
    }

    public void showAdsTH2()
    {
        // Without a loaded ad the menu flow does not wait; it goes straight back to the demo
        // scene.
        if (isLoadedBackToMenu)
        {
            interAdControl.showAds("back_to_menu");
            isLoadedBackToMenu = false;
        }
        else {
            Application.LoadLevel("demo");
        }
    }

    public void loadAdsTH3()
    {
        interAdControl.loadAds("game_over");
        loadingTH3.SetActive(true);
    }

    public void showAdsTH3()
    {
        if(isLoadedGameOver) {
            interAdControl.showAds("game_over");
            isLoadedGameOver = false;
        } else {
            // With no loaded ad, the game-over popup is shown and a new load starts, so a later
            // call can show the ad.
            interAdControl.showTest("Show popup Game Over");
            interAdControl.loadAds("game_over") ;
        }
    }

    void Start()
    {
        interAdControl = new InterstitialAdControl();
        interAdControl.setAdListener();

        interAdControl.AdLoaded += HandleAdLoaded;
        interAdControl.AdError += HandleAdError;
        interAdControl.AdDismissed += HandleAdDismissed;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel("demo");
        }
    }

    /// <summary>
    /// An unknown placement string changes no state and only produces the test message.
    /// </summary>
    public  void HandleAdLoaded(object sender, AdListenerEventAgr args)
    {        
        if(args.param == "back_to_menu") {
            isLoadedBackToMenu = true;
            loadingTH2.SetActive(false);
        } else if(args.param == "game_over") {
            isLoadedGameOver = true;
            loadingTH3.SetActive(false);
        }
        interAdControl.showTest("HandleAdLoaded event received with param = " + args.param);
    }

    /// <summary>
    /// A failed back_to_menu load still returns to the demo scene, so the player is not left on the
    /// loading object.
    /// </summary>
    public void HandleAdError(object sender, AdListenerEventAgr args)
    {
        if (args.param == "back_to_menu")
        {
            Application.LoadLevel("demo");
        }
        else if (args.param == "game_over")
        {
            interAdControl.showTest("Show popup Game Over");
            interAdControl.loadAds("game_over");
        }
        interAdControl.showTest("HandleAdFailed event received with param = " + args.param);
    }

    public void HandleAdDismissed(object sender, AdListenerEventAgr args)
    {
        if (args.param == "back_to_menu")
        {
            Application.LoadLevel("demo");
        }
        else if (args.param == "game_over")
        {
            interAdControl.showTest("Show popup Game Over");
            interAdControl.loadAds("game_over");
        }
        interAdControl.showTest("HandleAdDismissed event received with param = "+ args.param);
    }
}
