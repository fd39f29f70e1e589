/*
 * Starts the SDK only on the first Start of this component in a process. Escape quits the app, and
 * the button handler loads the game scene.
 */
using UnityEngine;
using SDK.Api;

public class DemoScript : MonoBehaviour {

    private static int countPlay;
    private static SDKControl sdkControl = null;
	// Use this for initialization
	void Start () {
        // The static counter survives scene reloads, so returning to the demo does not start the
        // SDK twice.
        if (countPlay == 0)
        {
            sdkControl = new SDKControl();
            sdkControl.startSDK("test_sdk");
            countPlay++;
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
	
	}

    public void gamePlayOnclick()
    {
        Application.LoadLevel("game");
    }

}
