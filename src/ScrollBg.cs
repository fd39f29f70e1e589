/*
 * Scrolls a background texture vertically by the shared static speed and draws it on the bg layer
 * at order -10.
 */
using UnityEngine;

public class ScrollBg : MonoBehaviour
{

    public Renderer _ren;
    public static float speed;
    void Start()
    {
        _ren.sortingLayerName = "bg";
        _ren.sortingOrder = -10;
    }

    void Update()
    {
        // Repeat wraps the offset into [0, 1). With speed -0.1/72.8, it rises about 0.000046 per
        // frame.
        _ren.material.mainTextureOffset = new Vector2(0, Mathf.Repeat(_ren.material.mainTextureOffset.y -speed / 30f, 1));
    }
}
