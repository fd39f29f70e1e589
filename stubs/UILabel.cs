// Stand-in for NGUI's UILabel: a label whose new text is printed with its object's name.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    string _text;

    public string text
    {
        get => _text;
        set { _text = value; Engine.Say("label " + gameObject.name + ": " + value); }
    }
}
