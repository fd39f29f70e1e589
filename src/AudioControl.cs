using UnityEngine;
using DarkTonic.MasterAudio;

public class AudioControl :  MonoBehaviour {
	public static AudioControl Instance;
	// Use this for initialization
	void Start () {
		// Kept across scene loads so the background sound continues; a copy in a scene loaded
		// again destroys itself rather than start the sound a second time.
		if (Instance != null) {
			Destroy (gameObject);
			return;
		}
		DontDestroyOnLoad (gameObject);
		Instance = this;
		// "1" must name a sound group configured in Master Audio.
		OpenSound ("1");
	}

	/// <summary>
	/// Opens the sound.
	/// </summary>
	/// <param name="_name">Name.</param>
	public void OpenSound(string _name){
		MasterAudio.PlaySound(_name);
	}

	/// <summary>
	/// Stops all sound.
	/// </summary>
	public void StopAllSound()
	{
		MasterAudio.StopEverything();
	}
}
