using UnityEngine;

public class SDKManager : MonoBehaviour {

    public static SDKManager instance;
    public string appID;
    SDK.Api.SDKControl sdkControl;
	// Use this for initialization
	void Awake () {
        // Awake sets the static instance and keeps this object alive across scene loads.
        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        sdkControl = new SDK.Api.SDKControl();
        // Runs in Start, after every Awake, with the appID set in the Inspector.
        sdkControl.startSDK(appID);
    }
    // Update is called once per frame
    void Update () {
		
	}
}
