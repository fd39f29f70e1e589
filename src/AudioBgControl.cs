/*
 * Each frame, samples the listener's spectrum, stretches each background bar's height by one band,
 * and sets a random bump amount from 0 to 128 on the material.
 */
using UnityEngine;

public class AudioBgControl : MonoBehaviour {
    public Transform[] _bg;
    public Material _mat;
	// Update is called once per frame
	void Update () {
        float[] spectrum = new float[1024];
        AudioListener.GetSpectrumData(spectrum, 0, FFTWindow.Hamming);
        for (int i = 0; i < _bg.Length; i++)
        {
            // Bars up to the midpoint start from a height of 1.2 and later ones from 2; bar i
            // reads band i+2.
            if (i <= _bg.Length / 2)
            {
                _bg[i].localScale = new Vector3(0.8f, 1.2f, 0) + (Vector3.up* spectrum[i+2]*8);
            }
            else
            {
                _bg[i].localScale = new Vector3(0.8f, 2f, 0) + (Vector3.up * spectrum[i + 2] * 8);
            }
        }

        _mat.SetFloat("_BumpAmt", Random.Range(0, 129));
    }
}
