/*
 * Shows the score with a pop from scale 2 back to 1 and maps PlayerControl.score into
 * GameManage.level bands.
 */
using UnityEngine;

public class ScoreControl : MonoBehaviour {
	public static ScoreControl Instance;
	public UILabel _Lb;
	
	void Start () {
		Instance = this;
		_Lb.text = 0 + "";
	}

	public void changScore (int _score) {
		// Cancelling stops an unfinished pop so each new one starts from 2. setIgnoreTimeScale
		// lets it play during a timeScale 0 freeze.
		LeanTween.cancel (gameObject);
		_Lb.text = _score + "";
		transform.localScale = new Vector2 (2, 2);
		LeanTween.scale (gameObject, new Vector2 (1, 1), 0.3f).setEase (LeanTweenType.easeInCubic).setIgnoreTimeScale(true);

		// Bands read PlayerControl.score, not _score. 0–5 gives level 0, 6–14 gives 1, and 200 or
		// more gives 9, so a score of 20 gives 2.
		if (PlayerControl.score < 6) {
			GameManage.level = 0;
		} else if (PlayerControl.score < 15) {
			GameManage.level = 1;
		} else if (PlayerControl.score < 25) {
			GameManage.level = 2;
		} else if (PlayerControl.score < 40) {
			GameManage.level = 3;
		} else if (PlayerControl.score < 65) {
			GameManage.level = 4;
		} else if (PlayerControl.score < 90) {
			GameManage.level = 5;
		} else if (PlayerControl.score < 120) {
			GameManage.level = 6;
		} else if (PlayerControl.score < 150) {
			GameManage.level = 7;
		} else if (PlayerControl.score < 200) {
			GameManage.level = 8;
		} else {
			GameManage.level = 9;
		}
	}
}
