/*
 * Moves one platform: it slides sideways, turns back when its checkpoint touches a collider, and
 * falls quickly toward a target height set by CallStart, CallIdle, CallEnd or JumpFalse, then
 * drifts down slowly. GameManage picks which call is made; the player's state can override the
 * target, and only an idle platform drives the background scroll. Going off screen returns it to
 * the game pool.
 */
using UnityEngine;
using PathologicalGames;
public class GroundControl : MonoBehaviour {
    public float speed;
    public bool _item;
    public GameObject _itemObject;
    public Transform[] _checkPoint;
    Vector3 _vecStart;
    [System.NonSerialized]
    public float _checkPosY;
    int index;
    [System.NonSerialized]
    public bool _checkidle;
    bool _isgroud;
    void OnEnable()
    {
        // Half the time the direction flips; index follows the sign, 0 when moving right and 1
        // when moving left.
        if (Random.Range(0,2) == 0)
        {
            speed = -speed;
        }

        if (speed > 0)
        {
            index = 0;
        }
        else
        {
            index = 1;
        }
        _vecStart = Vector3.right;
        _isgroud = false;
        if (PlayerControl.score == GameManage._checkItem)
        {
            _itemObject.SetActive(true);
            _itemObject.transform.localPosition = new Vector2(Random.Range(-0.4f,0.4f),0);
            // Cancels the parent's scale; 0.35 is the ground's y scale.
            _itemObject.transform.localScale = new Vector3(1/transform.localScale.x,1/0.35f,1);
            // The next item comes 15 to 29 points later, since the integer upper bound is
            // exclusive.
            GameManage._checkItem += Random.Range(15, 30);
        }
        else
        {
            _itemObject.SetActive(false);
        }
        
    }

    public void CallStart()
    {
        _checkPosY = 0.9f;
        _vecStart = new Vector3(_vecStart.x, -20, 0);
        _checkidle = false;
        _isgroud = false;
    }

    public void CallIdle()
    {
        _checkPosY = -1.4f;
        _vecStart = new Vector3(_vecStart.x, -20, 0);
        _checkidle = false;
        _isgroud = true;
    }
    public void CallEnd()
    {
        _checkPosY = -7;
        _vecStart = new Vector3(_vecStart.x, -10, 0);
        _checkidle = false;
        _isgroud = false;
    }
    public void JumpFalse()
    {
        _checkPosY -= 0.8f;
        _vecStart = new Vector3(_vecStart.x, -10, 0);
        _checkidle = false;
    }
    void OnBecameInvisible()
    {
        if (this.gameObject.activeInHierarchy)
        {
            PoolManager.Pools["game"].Despawn(transform);
        }
        
        // While the player is in item state, each platform leaving view also advances the score
        // step.
        if(PlayerControl.Instance._stt == PlayerControl.status.item)
        {
            GameManage.Instance.CallScore();
        }
    }// xóa gameobject

	void FixedUpdate () {

        // A zero-length ray only probes the point itself; layer 8 is left out of the mask.
        RaycastHit2D hit = Physics2D.Raycast(_checkPoint[index].position, Vector3.left, 0, ~(1 << 8));
        if (hit.collider != null)
        {
            speed = -speed;
            if (speed > 0)
            {
                index = 0;
            }
            else
            {
                index = 1;
            }
        }
        // Once at or below the target height the fall slows to 0.1 per second; the item check
        // below can override this.
        if (transform.position.y <= _checkPosY)
        {
            _vecStart = new Vector3(_vecStart.x, -0.1f, 0);
        }
        if (PlayerControl.Instance._stt == PlayerControl.status.item)
        {
            _vecStart = new Vector3(_vecStart.x, -20, 0);
            _checkPosY = 10f;
            _checkidle = false;
            
            
        }else
        if(PlayerControl.Instance._stt == PlayerControl.status.wait)
        {
            _vecStart = new Vector3(_vecStart.x, 0, 0);
            _checkPosY = 10f;
        }
        if (!_checkidle)
        {
            // Integer division: level 3 adds 1 to the speed's size, and level 1 adds nothing.
            transform.Translate(new Vector2(_vecStart.x * (speed + Mathf.Sign(speed) * (GameManage.level/2)), _vecStart.y) * Time.deltaTime);

            if (_isgroud)
            {
                // For example, falling at 20 gives a scroll speed of about -0.27.
                ScrollBg.speed = _vecStart.y / 72.8f;
            }
        }
            
	}
}
