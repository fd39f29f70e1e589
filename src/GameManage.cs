/*
 * Keeps the two live platforms the player jumps between: a current one, and a target above it,
 * both spawned from the game pool. Start calls CallStart to lay out the first pair. Each CallScore
 * then retires the current platform, makes the target current and spawns a new target, while
 * CallEndItem rebuilds the pair after an item run. The static level, next-item score and counths
 * are reset on each enable, and GroundControl reads them. PlayerControl.Instance must exist before
 * Start runs.
 */
using UnityEngine;
using PathologicalGames;
public class GameManage : MonoBehaviour {
    public static GameManage Instance; 

    public static int level;

    public static int _checkItem;
   [System.NonSerialized]
    GroundControl _groundTarget;
    [System.NonSerialized]
    GroundControl _groundCurrent;

    public static int counths; // để khóa quảng cáo
    void OnEnable()
    {
        level = 0;
        // The first item platform appears when the score reaches 4, and GroundControl pushes this
        // value further each time.
        _checkItem = 4;
        counths = 0;
    }

    void Start()
    {
        Instance = this;
        CallStart();
    }

    public void CallStart()
    {
        Transform tf = PoolManager.Pools["game"].Spawn("ground");
        tf.position = new Vector2(0, -1.4f);
        _groundCurrent = tf.GetComponent<GroundControl>();
        _groundCurrent._checkidle = true;
        _groundCurrent._item = false;
        PlayerControl.Instance._CurGround = _groundCurrent.gameObject;
        Transform tf1 = PoolManager.Pools["game"].Spawn("ground");
        tf1.position = new Vector2(0, 0.9f);
        _groundTarget = tf1.GetComponent<GroundControl>();
        _groundTarget._checkidle = false;
        _groundTarget._item = false;
        _groundTarget._checkPosY = 0;

        if (level < 6)
        {
            // Width shrinks by 0.16 per level, so level 0 gives 1.5 and level 5 gives 0.7; from
            // level 6 on, the spawned scale is left as it is.
            tf.localScale = new Vector3(1.5f - 0.16f * level, 0.35f, 1);
            tf1.localScale = new Vector3(1.5f - 0.16f * level, 0.35f, 1);
        }
       
    }

    public void CallEndItem()
    {
        // Only active grounds are despawned, so inactive pooled copies are left alone.
        GameObject[] _obj = GameObject.FindGameObjectsWithTag("ground");

        for (int i = 0; i < _obj.Length; i++)
        {
            if (_obj[i].activeInHierarchy)
            {
                PoolManager.Pools["game"].Despawn(_obj[i].transform);
            }
        }



        Transform tf = PoolManager.Pools["game"].Spawn("ground");
        tf.position = new Vector2(0, 0.7f);
        _groundCurrent = tf.GetComponent<GroundControl>();
        _groundCurrent._checkidle = true;
        _groundCurrent._item = true;
        PlayerControl.Instance._CurGround = this.gameObject;
        Transform tf1 = PoolManager.Pools["game"].Spawn("ground");
        tf1.position = new Vector2(0, 3);
        _groundTarget = tf1.GetComponent<GroundControl>();
        _groundTarget._checkidle = false;
        _groundTarget._item = false;
        _groundTarget._checkPosY = 0;

        if (level < 6)
        {
            tf.localScale = new Vector3(1.5f - 0.16f * level, 0.35f, 1);
            tf1.localScale = new Vector3(1.5f - 0.16f * level, 0.35f, 1);
        }

    }

    public void ScoreItemEnd()
    {
        // After an item run the same pair is reused: the current one settles to idle height and
        // the target falls in from above.
        _groundCurrent.CallIdle();
        _groundCurrent._item = false;
        _groundTarget.CallStart();  
    }

    public void CallScore()
    {
        // On a normal step the current platform sinks away, the target drops to idle height and
        // becomes current, and a new target falls in at a random x between -1 and 1.
        if (!_groundCurrent._item)
        {
            _groundCurrent.CallEnd();
            _groundTarget.CallIdle();
            _groundCurrent = _groundTarget;
            Transform tf = PoolManager.Pools["game"].Spawn("ground");
            tf.position = new Vector2(Random.Range(-1.0f, 1.0f), 4f);
            _groundTarget = tf.GetComponent<GroundControl>();
            _groundTarget._item = false;
            _groundTarget.CallStart();
            PlayerControl.score++;
            ScoreControl.Instance.changScore(PlayerControl.score);
            // Only the new ground is resized; the others kept their width. Its item, scaled on
            // spawn, cancels the new width again.
            if (level < 6)
            {
                tf.localScale = new Vector3(1.5f - 0.16f * level, 0.35f, 1);
                _groundTarget._itemObject.transform.localScale = new Vector3(1 / tf.localScale.x, 1 / 0.35f, 1);
            }
            
        }
        else
        {
            ScoreItemEnd();
        }
    }

    public void CallJumpFalse()
    {
        _groundCurrent.JumpFalse();
        _groundTarget.JumpFalse();
    }

}
