/*
 * Steps the particle system by hand each frame, using unscaled time when paused so it keeps
 * moving.
 */
using UnityEngine;

public class IgnoreTimeScaleParticle : MonoBehaviour {
    public ParticleSystem _parti;
    // Update is called once per frame
    void Update () {
        if (Time.timeScale == 0)
        {
            _parti.Simulate(Time.unscaledDeltaTime, true, false);
        }
        else
        {
            _parti.Simulate(Time.deltaTime, true, false);
        }
	}
}
