/*
 * Each enable gives the body a random spin of at most 2 radians per second and resets its renderer
 * to the Default layer at order 0.
 */
using UnityEngine;

public class itemControl : MonoBehaviour
{
    public Rigidbody _rig;

    void OnEnable()
    {   
        _rig.angularVelocity = Random.insideUnitSphere * 2;
        _rig.gameObject.GetComponent<Renderer>().sortingLayerName = "Default";
        _rig.gameObject.GetComponent<Renderer>().sortingOrder = 0;
    }
}
