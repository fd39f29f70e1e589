/*
 * Pooled ripple effect. It scales from 0 to 8 in 0.6 s ignoring timeScale, so it plays during a
 * freeze, then returns itself to the game pool and unparents.
 */
using UnityEngine;
using PathologicalGames;

public class effDistortionControl : MonoBehaviour {
	float valueDis;
	public Material _mat;
	void OnEnable()
	{
		valueDis=30;
		_mat.SetFloat ("Distortion", 30);
		transform.localScale = Vector3.zero;
		LeanTween.scale (gameObject, new Vector2(8,8), 0.6f).setEase(LeanTweenType.easeOutCubic).setOnComplete (() => {
			PoolManager.Pools["game"].Despawn(transform);
			transform.parent=null;
		}).setIgnoreTimeScale(true);
	}

	void Update () {
		// _BumpAmt falls by 0.8 each Update, starting from 30.
		valueDis-=0.8f;
		_mat.SetFloat ("_BumpAmt", valueDis);
	}
}
