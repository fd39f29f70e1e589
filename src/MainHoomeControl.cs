/*
 * Releasing mouse button 0 loads the PlayGame scene; Escape quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class MainHoomeControl : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonUp(0))
        {
            SceneManager.LoadScene("PlayGame");
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
	}
}
