/*
 * Drives the player piece from input, physics contacts and timed callbacks, all switching the
 * single _stt state. A tap while the piece is attached to a ground launches a jump. A tap in
 * mid-air slams it down with a short freeze of Time.timeScale. A landing reparents it under the
 * ground, clamps its position and reports to GameManage. Touching an item runs item, then moveItem
 * after 0.5 s, then changToNormal when a tween ends. Leaving the camera view ends the run, and a
 * finished rewarded ad revives it into the item sequence.
 */
using UnityEngine;
using PathologicalGames;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class PlayerControl : MonoBehaviour
{
    /// <summary>
    /// idle means resting on a ground, jump is airborne and spinning, fall is a slam in progress,
    /// and item and wait cover the item sequence. die stops taps and item pickups until Spawm
    /// revives the piece.
    /// </summary>
    public enum status
    {
        idle,
        jump,
        fall,
        wait,
        item,
        die
    }

    public static PlayerControl Instance;
    public GameObject effNormal;
    public GameObject effItem;
    public GameObject QuadItem;
    public GameObject PanelPlay;
    public GameObject PanelOver;
    public SpriteRenderer _renderGradient;
    /// <summary>
    /// Static, so ScoreControl's level lookup reads it; OnEnable resets it to 0.
    /// </summary>
    public static int score;
    public Vector2 _vel;
    public Rigidbody2D _rig;
    public GameObject _CurGround;
    public BoxCollider2D _box;
    public SpriteRenderer _render;
    float speedrotate;
    bool isFall;
    bool isjump;
    /// <summary>
    /// While true, Update ignores taps and counts frames in countTime before setting Time.timeScale
    /// back to 1.
    /// </summary>
    bool _clickjump;
    int countTime;
    /// <summary>
    /// Set while a ground contact lasts, so down can land at once; GroundStay holds the ground that
    /// was touched.
    /// </summary>
    bool StayGround;
    Transform GroundStay;
    public status _stt;

    void OnEnable()
    {
        Instance = this;
        _stt = status.jump;
        isFall = true;
        isjump = false;
        _clickjump = false;
        countTime = 0;
        StayGround = false;
        score = 0;
    }

    /// <summary>
    /// Going off screen is the only call to Die here; Die's status check makes repeat calls do
    /// nothing.
    /// </summary>
    void OnBecameInvisible()
    {
        Die();
    }

    void Die()
    {
        if (_stt != status.die)
        {
            _stt = status.die;
            // A kinematic body and a disabled collider keep the piece still until Spawm turns _rig
            // and _box back on.
            _rig.isKinematic = true;
            transform.parent.position = new Vector2(0, -5);
            PoolManager.Pools["game"].Spawn("effdie").position = new Vector2(0, -2);
            _box.enabled = false;
            PanelOver.SetActive(true);
            PanelPlay.SetActive(false);
        }
    }

    /// <summary>
    /// Revives through a rewarded ad. When no ad is ready, nothing happens. A Finished result
    /// restores physics and panels, starts item and raises GameManage.counths. Any other result
    /// loads the home scene.
    /// </summary>
    public void Spawm()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show("rewardedVideo", new ShowOptions
            {
                resultCallback = result =>
                {
                    // The result is matched by its enum name as a string.
                    if (result.ToString() == "Finished")
                    {
                        _stt = status.wait;
                        _rig.isKinematic = false;
                        _box.enabled = true;
                        PanelOver.SetActive(false);
                        PanelPlay.SetActive(true);
                        item();
                        GameManage.counths++;
                    }
                    else

                        BackToHome();
                }
            });
        }
    }

    public void BackToHome()
    {
        SceneManager.LoadScene("Home");
        AudioControl.Instance.StopAllSound();
        AudioControl.Instance.OpenSound("1");
    }

    public void RePlay()
    {
        SceneManager.LoadScene("PlayGame");
    }

    public void Rate()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.musical.gamepro2016");
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackToHome();
        }
        // Update still runs while timeScale is 0, so countTime goes up once per frame. It reaches
        // 8 on the eighth frame, which ends the freeze.
        if (_clickjump == false)
        {
            if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0))
            {
                // A non-null grandparent means a landing put the piece under a ground. jump clears
                // it, so this tells grounded from airborne.
                if (transform.parent.parent != null)
                {
                    if (_stt == status.idle)
                    {
                        // ResetJump sets isjump only 0.08 s after a landing, so taps right after
                        // touching down are ignored.
                        if (isjump)
                        {
                            jump();
                        }
                    }
                }
                else
                {
                    if (_stt == status.jump)
                    {
                        down();
                    }
                }
            }

            if (_stt == status.jump)
            {
                transform.Rotate(new Vector3(0, 0, speedrotate));
            }
        }
        else
        {
            countTime++;
            if (countTime > 7)
            {
                countTime = 0;
                Time.timeScale = 1;
                _clickjump = false;
            }
        }
        // Zero vertical speed counts as falling, so a piece at rest or at the top of its arc can
        // still land.
        if (_rig.velocity.y <= 0)
        {
            isFall = true;
        }
        else if (_rig.velocity.y > 0)
        {

            isFall = false;
        }

        // Spin during the item sequence keeps going even while _clickjump is set.
        if (_stt == status.item || _stt == status.wait)
        {
            transform.Rotate(new Vector3(0, 0, speedrotate));
        }
    }

    void jump()
    {
        // Horizontal speed is random within ±(3 + level): level 2 gives -5 to 5. The vertical part
        // reuses _vel.y.
        _vel = new Vector2(Random.Range(-3f - GameManage.level, 3f + GameManage.level), _vel.y);
        _rig.velocity = _vel;
        // Detaching means the next tap in Update picks down instead of jump.
        transform.parent.parent = null;
        AudioControl.Instance.OpenSound("jump");
        _stt = status.jump;
        // Spin rate in degrees per frame, applied in Update while in jump status.
        speedrotate = Random.Range(-6f, 6f);
        isjump = false;
        CallPolygolEffect(false);

    }

    void down()
    {
        // Freezes time for the eight-frame count and sends the piece straight down at 15 units per
        // second.
        _clickjump = true;
        Time.timeScale = 0;
        _stt = status.fall;
        _rig.velocity = new Vector2(0, -15);
        CallCircleEffect();
        CallPolygolEffect(false);
        AudioControl.Instance.OpenSound("OnGround");
        // OnCollisionEnter2D fires only when contact starts, so a slam that begins already
        // touching a ground lands here with the same steps. Since _stt was just set to fall, the
        // inner checks pass whenever StayGround is true.
        if (StayGround)
        {
            if (isFall || _stt == status.fall)
            {
                if (_stt == status.fall)
                {
                    CallPolygolEffect(true);
                    cameraControl.Instace.CallShake();

                    PoolManager.Pools["game"].Spawn("effShape").position = transform.position;
                }
                _stt = status.idle;
                _rig.velocity = Vector3.zero;
                transform.parent.parent = GroundStay;
                transform.localEulerAngles = Vector3.zero;

                // A ground other than the last one landed on calls CallScore. Landing again on the
                // same ground calls CallJumpFalse only when its GroundControl._checkidle is false.
                // _CurGround must be non-null here.
                if (_CurGround.GetInstanceID() != GroundStay.gameObject.GetInstanceID())
                {
                    _CurGround = GroundStay.gameObject;
                    GameManage.Instance.CallScore();
                }
                else if (GroundStay.gameObject.GetComponent<GroundControl>()._checkidle == false)
                {
                    GameManage.Instance.CallJumpFalse();
                }

                // Clamps the parent in the ground's local space to ±(0.175·(s−1)/s + 0.5), where s
                // is the ground's x scale, and sets y to 1. For s = 2 the limit is 0.5875, so x =
                // 0.7 is pulled back to 0.5875.
                if (Mathf.Abs(transform.parent.localPosition.x) - 0.175f * ((GroundStay.localScale.x - 1) / GroundStay.localScale.x) > 0.5f)
                {
                    transform.parent.localPosition = new Vector2(Mathf.Sign(transform.parent.localPosition.x) * (0.175f * ((GroundStay.localScale.x - 1) / GroundStay.localScale.x) + 0.5f), 1);
                }
                else
                {
                    transform.parent.localPosition = new Vector2(transform.parent.localPosition.x, 1);
                }


                Transform no = PoolManager.Pools["game"].Spawn("efNoMeo");
                no.position = transform.position;
                no.parent = transform.parent;

                // The inverse scale undoes the ground's scale on the piece: 0.5 under a ground
                // scaled 2.
                transform.parent.localScale = new Vector2(1 / GroundStay.localScale.x, 1 / GroundStay.localScale.y);

                AudioControl.Instance.OpenSound("jumpdown");
                // Jumping stays blocked until ResetJump sets isjump 0.08 s later.
                Invoke("ResetJump", 0.08f);
            }
        }
    }

    void item()
    {
        // A trigger collider and a kinematic body keep gravity and collisions off the piece. It is
        // also detached and spins fast for 0.5 s before moveItem.
        _stt = status.wait;
        isjump = false;
        _box.isTrigger = true;
        transform.parent.parent = null;
        _render.color = Color.gray;
        speedrotate = -20;
        cameraControl.Instace.CallShake();
        AudioControl.Instance.OpenSound("itemstart");
        Transform no = PoolManager.Pools["game"].Spawn("efNoMeo");
        no.position = transform.position;
        no.parent = transform.parent;
        effItem.SetActive(true);
        effNormal.SetActive(false);
        _rig.isKinematic = true;
        Invoke("moveItem", 0.5f);
    }

    void moveItem()
    {
        _renderGradient.color = Color.black;
        QuadItem.SetActive(true);
        _stt = status.item;
        // The body is dynamic again while LeanTween moves the parent to (0, 2.5) over 3.5 s. This
        // tween's completion is the only path to changToNormal.
        _rig.isKinematic = false;
        LeanTween.move(transform.parent.gameObject, new Vector2(0, 2.5f), 3.5f).setOnComplete(() =>
        {
            changToNormal();
        });
    }

    void changToNormal()
    {
        _render.color = Color.black;
        _rig.velocity = new Vector2(0, 2);
        // The wait status blocks new item pickups until a landing sets idle.
        _stt = status.wait;
        _renderGradient.color = new Color32(248, 223, 142, 255);

        Transform no = PoolManager.Pools["game"].Spawn("efNoMeo");
        no.position = transform.position;
        no.parent = transform.parent;

        CallCircleEffect();
        CallPolygolEffect(true);
        AudioControl.Instance.OpenSound("hit");
        // The solid collider comes back only now, so grounds can't catch the piece during the item
        // move.
        _box.isTrigger = false;
        effItem.SetActive(false);
        effNormal.SetActive(true);
        GameManage.Instance.CallEndItem();
        // Sets the shared speed that ScrollBg reads each frame.
        ScrollBg.speed = -0.1f / 72.8f;
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "ground")
        {
            // Ground contacts count as landings only while falling or slamming. A contact made
            // while rising leaves the state unchanged.
            if (isFall || _stt == status.fall)
            {
                if (_stt == status.fall)
                {
                    CallPolygolEffect(true);
                    cameraControl.Instace.CallShake();

                    PoolManager.Pools["game"].Spawn("effShape").position = col.contacts[0].point;
                }

                _stt = status.idle;
                _rig.velocity = Vector3.zero;
                transform.parent.parent = col.transform;
                transform.localEulerAngles = Vector3.zero;
                if (_CurGround.GetInstanceID() != col.gameObject.GetInstanceID())
                {
                    _CurGround = col.gameObject;
                    GameManage.Instance.CallScore();

                }
                else if (col.gameObject.GetComponent<GroundControl>()._checkidle == false)
                {
                    GameManage.Instance.CallJumpFalse();
                }

                if (Mathf.Abs(transform.parent.localPosition.x) - 0.175f * ((col.transform.localScale.x - 1) / col.transform.localScale.x) > 0.5f)
                {
                    transform.parent.localPosition = new Vector2(Mathf.Sign(transform.parent.localPosition.x) * (0.175f * ((col.transform.localScale.x - 1) / col.transform.localScale.x) + 0.5f), 1);
                }
                else
                {
                    transform.parent.localPosition = new Vector2(transform.parent.localPosition.x, 1);
                }
                Transform no = PoolManager.Pools["game"].Spawn("efNoMeo");
                no.position = transform.position;
                no.parent = transform.parent;

                transform.parent.localScale = new Vector2(1 / col.transform.localScale.x, 1 / col.transform.localScale.y);

                AudioControl.Instance.OpenSound("jumpdown");
                Invoke("ResetJump", 0.08f);
            }
        }
        // Borders give only feedback: shake, effect at the contact point and sound.
        if (col.gameObject.tag == "Border")
        {
            cameraControl.Instace.CallShake();

            PoolManager.Pools["game"].Spawn("effShape").position = col.contacts[0].point;
            AudioControl.Instance.OpenSound("Border");
        }

    }

    void CallCircleEffect()
    {
        Transform circle = PoolManager.Pools["game"].Spawn("circle");
        circle.position = transform.position;
        circle.parent = transform.parent;

    }
    /// <summary>
    /// With _check false, the effect keeps the piece's world rotation and is not reparented. With
    /// true, it goes under the piece's parent with zero rotation, so it moves with the ground.
    /// </summary>
    void CallPolygolEffect(bool _check)
    {
        Transform polygol = PoolManager.Pools["game"].Spawn("polygol");
        polygol.position = transform.position;
        polygol.eulerAngles = transform.eulerAngles;
        if (_check)
        {
            polygol.parent = transform.parent;
            polygol.eulerAngles = Vector3.zero;
        }
    }

    void OnCollisionStay2D(Collision2D col)
   {
        if (col.gameObject.tag == "ground")
        {
            StayGround = true;
            GroundStay = col.transform;
        }
    }

    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "ground")
        {
            // GroundStay is not cleared, so it still names the last ground touched.
            StayGround = false;
        }
    }

    void OnTriggerStay2D(Collider2D col)
    {
        if (col.gameObject.tag == "item")
        {
            // Only pickups made while not rising, and outside item, wait and die, start the
            // sequence. _clickjump then blocks taps for the same eight frames.
            if (_rig.velocity.y <= 0f && _stt != status.item && _stt != status.wait && _stt != status.die)
            {
                _clickjump = true;
                item();
                // The item's parent goes back to the pool, and the touched object is deactivated.
                PoolManager.Pools["game"].Despawn(col.transform.parent);
                col.gameObject.SetActive(false);
            }
        }
    }

    void ResetJump()
    {
        isjump = true;
    }
}
