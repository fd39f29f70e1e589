/*
 * Slides the game-over panel down from y 8 to the origin, shows the score, stores it as best when
 * it is higher, and shows the ad button only when counths is 0 and an ad is ready.
 */
using UnityEngine;

using UnityEngine.Advertisements;
public class GameoverControl : MonoBehaviour {
    public GameObject Ads;
    public UILabel _lbScore;
    public UILabel _lbBest;
    void OnEnable()
    {
        transform.position = new Vector2(0, 8);
        LeanTween.move(this.gameObject, new Vector2(0, 0), 0.4f).setEase(LeanTweenType.easeOutElastic);
        _lbScore.text = "" + PlayerControl.score;
        // GetInt returns 0 for a missing key, so the first score above 0 becomes the best.
        if (PlayerPrefs.GetInt("best")<PlayerControl.score)
        {
            PlayerPrefs.SetInt("best", PlayerControl.score);
        }
        _lbBest.text = PlayerPrefs.GetInt("best") + "";
        
        if(GameManage.counths == 0)
        {
            if (Advertisement.IsReady())
            {
                Ads.SetActive(true);
            }
            else
            {
                Ads.SetActive(false);
            }
        }
        else
        {
            Ads.SetActive(false);
        }
        
    }

   
}
