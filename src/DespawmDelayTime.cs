/*
 * Returns the object to the game pool delaytime seconds after each enable.
 */
using UnityEngine;
using PathologicalGames;

public class DespawmDelayTime : MonoBehaviour {
    public float delaytime;

    void OnEnable()
    {
        Invoke("despawm", delaytime);
    }

    void despawm()
    {
        PoolManager.Pools["game"].Despawn(transform);
    }
}
