/*
 * Grows from zero to scale 8 in one second with a cubic ease-out. It then hides itself and
 * activates one random _no entry, while Update lowers _BumpAmt from 30 by 0.8 per frame.
 */
using UnityEngine;

public class RannoStart : MonoBehaviour {
	float valueDis;
	public Material _mat;
	public GameObject[] _no;
	void OnEnable()
	{
		valueDis=30;
		_mat.SetFloat ("Distortion", 30);
		transform.localScale = Vector3.zero;
		LeanTween.scale (gameObject, new Vector2(8,8), 1f).setEase(LeanTweenType.easeOutCubic).setOnComplete (() => {
			gameObject.SetActive(false);
			_no[Random.Range(0,_no.Length)].SetActive(true);
		});
	}

	void Update () {
		valueDis-=0.8f;
		_mat.SetFloat ("_BumpAmt", valueDis);
	}
}
