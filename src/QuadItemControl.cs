/*
 * Plays a shaking full-screen strip. It narrows from x scale 5 to 0 over 3.6 s, snaps to a thin
 * black strip that closes in 0.2 s, then deactivates itself.
 */
using UnityEngine;

public class QuadItemControl : MonoBehaviour {
	public SpriteRenderer _ren;
	void OnEnable()
	{
		_ren.color = new Color(1, 1, 1, 0.8f);
		transform.localScale = new Vector2(5, 12.8f);
		LeanTween.scale (gameObject, new Vector2 (0, 12.8f), 3.6f).setOnComplete (() => {
			transform.localScale = new Vector2 (0.5f, 12.8f);
			_ren.color = Color.black;
			LeanTween.scale (gameObject, new Vector2 (0, 12.8f), 0.2f).setOnComplete (() => {
				gameObject.SetActive (false);
			});
		});


	}

	void Update () {
		// Jitters up to 0.15 around the origin every frame.
		transform.position=Vector3.zero+new Vector3(Random.RandomRange(-0.15f,0.15f),Random.RandomRange(-0.15f,0.15f),0);
	}
}
