/*
 * Shakes the camera for at least 10 frames after CallShake, placing it up to 0.05 from the origin
 * at z -10.
 */
using UnityEngine;

public class cameraControl : MonoBehaviour {
	public static cameraControl Instace;
	bool shake;
	int counTime;
	void Start () {
		Instace = this;
		shake = false;
		counTime = 0;
	}
	void Update () {
		if (shake) {
			counTime++;
			transform.position = Vector3.zero + new Vector3 (Random.RandomRange (-0.05f, 0.05f), Random.RandomRange (-0.05f, 0.05f), -10);
			// The shake does not stop while the player is in item status, so it lasts through the
			// item move.
			if (counTime >= 10 && PlayerControl.Instance._stt!=PlayerControl.status.item) {
				counTime = 0;
				shake = false;
			}
		}

	}

	public void CallShake()
	{
		counTime = 0;
		shake = true;
	}
}
