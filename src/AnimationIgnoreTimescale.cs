/*
 * Each enable replays the named state on layer 0 from time 0; Despawm returns the object to the
 * game pool and unparents it.
 */
using UnityEngine;
using PathologicalGames;
public class AnimationIgnoreTimescale : MonoBehaviour {
    public Animator _ani;
    public string _animationName;
    void OnEnable()
    {
		_ani.Play(_animationName,0,0);
    }

    void Despawm()
    {
        PoolManager.Pools["game"].Despawn(transform);
        transform.parent = null;
    }
}
