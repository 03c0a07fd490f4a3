/*
 * Drives the player: input for running, jumping, shooting and pausing, plus lives that LivesBar
 * displays. It also owns the static audio source that other scripts play clips through via
 * PlaySound. FixedUpdate checks the ground and death each physics step, and Update sets the
 * animation state and reads input. Awake must run before any PlaySound call, since it fills the
 * static source and clips. A hit starts two seconds of grey invincibility, knocks the player back
 * and lowers Lives, and Deaths then shows the death screen once Lives drops below 1.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;



public class Character : Unit
{

    [SerializeField]
    private int lives = 5;

    public DeathMenu deathScreen;

    public PauseMenu pauseMenu;

    public Vector3 savedPosition;

    int savePositionCount = 0;

    /// <summary>
    /// Static, so every PlaySound call, including those from the menus, uses the source found by
    /// the last Character to run Awake.
    /// </summary>
    private static AudioSource audio;

    public static AudioClip coinSound, shootSound, selectSound, enemyHitSound, jumpSound, heartSound, questSound, playerHitSound, deathSound, winSound, clickSound, wrongAnswerSound, rightAnswerSound, runSound;


    private LivesBar livesBar;

    /// <summary>
    /// Written by CheckGround on each physics step, and read by Update to allow jumping and to pick
    /// Idle or Run.
    /// </summary>
    private bool isGrounded;
    [SerializeField]
    private readonly float speed = 5f;
    [SerializeField]
    private readonly float jumpForce = 15f;
    private readonly float invincibilityDuration = 2;

    public int Lives
    {
        get => lives;
        set {
            // Values above 5 are ignored, but the bar still refreshes. Zero and negative values
            // are stored, and Deaths treats anything below 1 as death.
            if(value <= 5)
            {
                lives = value;
            }
            livesBar.Refresh();
        }
        
    }

    private CharState State
    {
        // The animation state is stored as the animator's integer parameter "State" and cast to
        // and from CharState.
        get => (CharState)animator.GetInteger("State");
        set => animator.SetInteger("State", (int)value);
    }

    private Color Color { set => sprite.color = value; }

    private Bullet bullet;

    public Vector3 direction;

    public Rigidbody2D rigidbody;

    private Animator animator;

    private SpriteRenderer sprite;

    /// <summary>
    /// Seconds since the last shot; Update allows a new shot once this reaches 1.
    /// </summary>
    private float timeSinceShot;

    private bool isInvincible = false;

    private void Awake()
    {
        livesBar = FindObjectOfType<LivesBar>();
        rigidbody = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        sprite = GetComponentInChildren<SpriteRenderer>();
        bullet = Resources.Load<Bullet>("Bullet");


        audio = GetComponent<AudioSource>();


        coinSound = Resources.Load<AudioClip>("coinSound");
        shootSound = Resources.Load<AudioClip>("shootSound");
        // This clip is loaded from the asset named hitSound, which is also the name PlaySound uses
        // for it.
        enemyHitSound = Resources.Load<AudioClip>("hitSound");
        selectSound = Resources.Load<AudioClip>("selectSound");
        jumpSound = Resources.Load<AudioClip>("jumpSound");
        heartSound = Resources.Load<AudioClip>("heartSound");
        questSound = Resources.Load<AudioClip>("questSound");
        playerHitSound = Resources.Load<AudioClip>("playerHitSound");
        deathSound = Resources.Load<AudioClip>("deathSound");
        winSound = Resources.Load<AudioClip>("winSound");
        wrongAnswerSound = Resources.Load<AudioClip>("wrongAnswerSound");
        rightAnswerSound = Resources.Load<AudioClip>("rightAnswerSound");

        runSound = Resources.Load<AudioClip>("runSound");

    }

    private void FixedUpdate()
    {
        CheckGround();
        Deaths();
    }

    private void Update()
    {
        // Idle is the default while grounded; Run, called later in this Update, overrides it while
        // a horizontal button is held.
        if (isGrounded) State = CharState.Idle;

        timeSinceShot += Time.deltaTime;
        // A timeScale of 0 blocks shooting while paused or in a menu, as it does for jumping and
        // pausing below.
        if (Input.GetButtonDown("Fire1") && Time.timeScale != 0 && timeSinceShot >= 1)
        {
            Shoot();
            PlaySound("shootSound");
            timeSinceShot = 0;
        }
        if (Input.GetButton("Horizontal")) Run();
        if (isGrounded && Input.GetButtonDown("Jump") && Time.timeScale != 0)
        {
            Jump();
            PlaySound("jumpSound");
        }
        if (Input.GetButtonDown("Cancel") && Time.timeScale != 0)
        {
            Pause();
        }
    }

    private void Run()
    {
        // GetAxis gives a smoothed value from -1 to 1. direction only changes while the button is
        // held, so Shoot, Toss and savedPosition use the last movement.
        direction = transform.right * Input.GetAxis("Horizontal");

        transform.position = Vector3.MoveTowards(transform.position, transform.position + direction, speed * Time.deltaTime);

        // Faces left only for negative x; a zero direction faces right.
        sprite.flipX = direction.x < 0.0f;

        if (isGrounded) State = CharState.Run;


    }

        

    private void Jump()
    {

        // A one-off impulse of jumpForce upward; Update calls this only while grounded.
        rigidbody.AddForce(transform.up * jumpForce, ForceMode2D.Impulse);

    }

    private void Shoot()
    {
        Vector3 position = transform.position;
        position.y += 0.75f;
        // The bullet spawns 0.75 above and 0.8 ahead on the side of the last movement. Mathf.Sign
        // returns 1 for 0, so a player who hasn't moved spawns bullets on the right.
        position.x += 0.8f * Mathf.Sign(direction.x);

        Bullet newBullet = Instantiate(bullet, position, bullet.transform.rotation);
        newBullet.Parent = gameObject;
        // The bullet's heading comes from the sprite's facing, not from direction.
        newBullet.Direction = newBullet.transform.right * (sprite.flipX ? -1.0f : 1.0f);
    }


    public override void ReceiveDamage()
    {
        if (!isInvincible)
        {

            // The coroutine sets isInvincible at once, so further hits during its two seconds are
            // ignored.
            StartCoroutine(BecomeInvincible());

            // Goes through the Lives setter, which refreshes the lives bar.
            Lives--;
            PlaySound("playerHitSound");
            Toss();
        }
    }

    private void CheckGround()
    {
       
        // isGrounded means more than one collider overlaps the 0.3-radius circle at the player's
        // position, so a single overlap does not count.
        Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position, 0.3f);
        isGrounded = colliders.Length > 1;
        

        // savePositionCount resets only on ground where none of the overlaps is a platform,
        // falling block, pickup, monster, quest trigger, spike or bullet. On those surfaces it
        // keeps its value.
        if (isGrounded && colliders.All(x => !x.GetComponent<HorizontalMovablePlatform>()))
        {
            if (isGrounded && colliders.All(x => !x.GetComponent<VerticalMovablePlatform>()))
            {
                if (isGrounded && colliders.All(x => !x.GetComponent<FallBlock>()))
                {
                    if (isGrounded && colliders.All(x => !x.GetComponent<Coin>()))
                    {
                        if (isGrounded && colliders.All(x => !x.GetComponent<Heart>()))
                        {
                            if (isGrounded && colliders.All(x => !x.GetComponent<Monster>()))
                            {
                                if (isGrounded && colliders.All(x => !x.GetComponent<ShootableMonster>()))
                                {
                                    if (isGrounded && colliders.All(x => !x.GetComponent<MoveableMonster>()))
                                    {
                                        if (isGrounded && colliders.All(x => !x.GetComponent<QuestTrigger>()))
                                        {
                                            if (isGrounded && colliders.All(x => !x.GetComponent<Spike>()))
                                            {
                                                if (isGrounded && colliders.All(x => !x.GetComponent<SpikeFall>()))
                                                {
                                                    if (isGrounded && colliders.All(x => !x.GetComponent<Bullet>()))
                                                        savePositionCount = 0;

                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }







        if (!isGrounded)
        {
            State = CharState.Jump;
            // Records savedPosition once per airborne stretch, shifted 0.5 along the last
            // movement. For example, leaving x = 10 while moving left stores 9.5.
            if (savePositionCount == 0)
            {
                savedPosition = transform.position;
                savedPosition.x += 0.5f * Mathf.Sign(direction.x);
                Debug.Log(savedPosition);
                savePositionCount++;
            }
        }


    }



    public void Toss()
    {
        // Velocity is zeroed first so the knockback doesn't depend on current motion: an impulse
        // of 5 up plus 3.5 × direction backward. If direction is zero, the push is only upward.
        rigidbody.velocity = Vector3.zero;

        
        rigidbody.AddForce(transform.up * 5, ForceMode2D.Impulse);
        
        rigidbody.AddForce(-direction * 3.5f, ForceMode2D.Impulse);
        
    }

    

    private void OnTriggerEnter2D(Collider2D collision)
    {
            var bullet = collision.gameObject.GetComponent<Bullet>();
            // Bullets fired by this object don't hurt it.
            if (bullet && bullet.Parent != gameObject)
            {
                ReceiveDamage();
            }
            // These only play sounds; the pickup's own script applies the effect.
            if (collision.GetComponent<Coin>()) PlaySound("coinSound");
            if (collision.GetComponent<Heart>()) PlaySound("heartSound");
            if (collision.GetComponent<QuestTrigger>()) PlaySound("questSound");



    }

    public void Deaths()
    {
        // Runs on every physics step; deactivating the object below stops further checks.
        if (Lives < 1)
        {
        
            deathScreen.gameObject.SetActive(true);
            // Played on the death screen's source, as the character's own goes inactive below.
            deathScreen.GetComponent<AudioSource>().PlayOneShot(deathSound);
            gameObject.SetActive(false);
        }
    }

    private void Pause()
    {
        // A timeScale of 0 halts deltaTime-based movement and blocks input actions; this method
        // doesn't set it back.
        Time.timeScale = 0;
        pauseMenu.gameObject.SetActive(true);
    }

    //to attach to the moving platforms
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.GetComponent<HorizontalMovablePlatform>() || collision.gameObject.GetComponent<VerticalMovablePlatform>())
        {
            // As a child, the player is carried along by the platform's movement.
            transform.parent = collision.transform;
        }
    }

    //to deattach from the moving platforms
    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.GetComponent<HorizontalMovablePlatform>() || collision.gameObject.GetComponent<VerticalMovablePlatform>())
        {
            transform.parent = null;
        }
    }

    private IEnumerator BecomeInvincible()
    {
        isInvincible = true;
        Color = Color.gray;
        // WaitForSeconds uses scaled time, so time spent paused doesn't count toward the two
        // seconds.
        yield return new WaitForSeconds(invincibilityDuration);
        Color = Color.white;
        isInvincible = false;
       
    }

    /// <summary>
    /// Maps a name to a preloaded clip and plays it with PlayOneShot, so clips overlap instead of
    /// cutting each other off. Names with no case, such as runSound, play nothing.
    /// </summary>
    public static void PlaySound(string clip)
    {
        switch (clip)
        {
            case "coinSound": 
                audio.PlayOneShot(coinSound);
                break;
            case "shootSound": 
                audio.PlayOneShot(shootSound);
                break;
            case "hitSound": 
                audio.PlayOneShot(enemyHitSound);
                break;
            case "selectSound":
                audio.PlayOneShot(selectSound);
                break;
            case "jumpSound":
                audio.PlayOneShot(jumpSound);
                break;
            case "heartSound":
                audio.PlayOneShot(heartSound);
                break;
            case "questSound":
                audio.PlayOneShot(questSound);
                break;
            case "playerHitSound":
                audio.PlayOneShot(playerHitSound);
                break;
            case "deathSound":
                audio.PlayOneShot(deathSound);
                break;
            case "winSound":
                audio.PlayOneShot(winSound);
                break;
            case "wrongAnswerSound":
                audio.PlayOneShot(wrongAnswerSound);
                break;
            case "rightAnswerSound":
                audio.PlayOneShot(rightAnswerSound);
                break;


        }

    }

    
}
