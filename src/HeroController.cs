/*
 * Runs the player character each frame. Flags set by the public input methods become Animator
 * booleans, Rigidbody2D forces and transform moves, and timed states for attacking, jumping,
 * sliding, being hit, being stunned and dying run off those flags. Update advances every timer and
 * animation flag, then polls the keyboard, which calls the same public methods that other callers
 * can use; FixedUpdate applies the run movement and the slide force. Collision and trigger
 * callbacks take health through HeroStats, check HeroMagic for shield, dash and flash, and raise
 * DamageTaken, which Update plays out as knockback and then a cooldown. Death is read from
 * HeroStats health, counted per level in PlayerPrefs, and pauses the game behind a failure panel,
 * while a PlayerPrefs timer gates when adv may show an ad.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class HeroController : MonoBehaviour
{
    /// <summary>
    /// Besides being moved by the follow logic, cam carries the SoundPlay component that plays
    /// every sound here, and its right axis gives the knockback direction.
    /// </summary>
    public GameObject cam;
    public bool CamFollow;
    public GameObject levelComp;
    //--------------------------------Move
    public float Speed;
    /// <summary>
    /// RunRight and RunLeft each refuse to start while the other direction is held, so these two
    /// are not set together by those methods.
    /// </summary>
    public bool RightMove;
    public bool LeftMove;
    //--------------------------------Звуки
    [Header("Звуки")]
    public AudioClip attackSound;
    public AudioClip damageSound;
    public AudioClip damageTakenSound;
    public AudioClip jumpSound;
    public AudioClip slideSound;
    //--------------------------------Атака
    public bool attack; bool attackFor; public float attackAnim;
    public GameObject sword;
    //--------------------------------Прыжок
    public Vector2 JumpVelocity;
    /// <summary>
    /// OnGround is only read in this class; grounded animations, jumps and slides all depend on it.
    /// </summary>
    public bool OnGround;
    public bool OnBoxGround;
    /// <summary>
    /// JumpAcceleration is true while the rise is held, JumpAccelerationTime counts it against the
    /// JumpAccelerationTimer limit, and Jump_1 records that the air jump is spent.
    /// </summary>
    bool JumpAcceleration; float JumpAccelerationTime; public float JumpAccelerationTimer;bool Jump_1;
    //--------------------------------Сидеть/Скольжение
    public bool sneak;
    /// <summary>
    /// While sneakZone is true, Update sets sneak again every frame, so releasing the sneak key
    /// does not stand the hero up.
    /// </summary>
    public bool sneakZone;
    public bool slide;
    /// <summary>
    /// Counts up to 0.5 seconds of slide; touching a wall jumps it straight to 0.5 so the slide
    /// ends on the next Update.
    /// </summary>
    float slideTimer;
    public float slideSpeed;
    /// <summary>
    /// Its x sign follows the last run direction (positive in Start and RunRight, negative in
    /// RunLeft), and FixedUpdate applies it as a relative force.
    /// </summary>
    public Vector2 slideVector;
    //--------------------------------Действия
    public Transform LeftEnd; float DistanceToLeft;
    public Transform RightEnd; float DistanceToRight;
    //--------------------------------Получение урона
    public bool DamageTaken;
    float DamageTakenTime;
    public bool DamageTakenCooldown; float DTC;
    /// <summary>
    /// The enemy that caused the current hit, or null for spikes; only when it is set does
    /// knockback get applied.
    /// </summary>
    public GameObject enemyDT;
    /// <summary>
    /// rang is hero x minus enemy x, so its sign gives the push side, and DTSpeed is the knockback
    /// force, which DTTImer steps down; enemyDTVelocity makes both get set once per hit.
    /// </summary>
    bool enemyDTVelocity; public float rang; public float DTSpeed; float DTTImer;
    //--------------------------------Смерть
    public Canvas canv; 
    public Text text; public Transform textSpawn;
    /// <summary>
    /// deadOne makes the death sequence finish only once; timerDead delays it by 0.5 seconds.
    /// </summary>
    public bool Dead; public float timerDead; bool deadOne;
    /// <summary>
    /// loses is stored under the key levelNumber + "_loses", so each level keeps its own count of
    /// deaths.
    /// </summary>
    public Image levelFailed; public Image Control; public Image levelFailedSkip; public string levelNumber; public int loses;
    //--------------------------------Магия
    public bool useMovingMagic;
    public bool useUnMoveMagic;
    //--------------------------------Disabled
    public bool disabled;
    public int numberOfDisabledClicks;
    /// <summary>
    /// unDisabling runs one 0→1→0 pulse of the Animator "unDisabled" value, with unDisablingFor
    /// marking the falling half.
    /// </summary>
    public bool unDisabling; public bool unDisablingFor; public float unDisablingTimer; float unDisabledInAnimator;
    //--------------------------------Ad
    public float adTimer; bool adIsReady;
    //--------------------------------------------------------------------------------------------------------------------------------------------------
    void Start()
    {
        // Starts the slide pointing toward positive x, matching the unrotated facing.
        slideVector.x = slideSpeed; slideVector.y = 0;
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize("YOUR_GAME_ID");
        }
        // The saved timer is restored only if one exists; a stored "adrdy" that is neither 0 nor 1
        // leaves adIsReady at its default false.
        if (PlayerPrefs.HasKey("adtimer"))
        {
            adTimer = PlayerPrefs.GetFloat("adtimer");
            if (PlayerPrefs.GetInt("adrdy") == 0)
            {
                adIsReady = false;
            }
            if (PlayerPrefs.GetInt("adrdy") == 1)
            {
                adIsReady = true;
            }
        }
        // GetInt returns 0 when the key is missing, so a level that has never been played starts
        // at zero losses.
        loses = PlayerPrefs.GetInt(levelNumber + "_loses");
    }
    void Update()
    {
        //ReklamaTimer
        if (adIsReady == false) {
            // Saving every frame lets the countdown carry over when the scene reloads; it uses
            // scaled time, so it stops while timeScale is 0 after death.
            adTimer += Time.deltaTime;
            PlayerPrefs.SetFloat("adtimer", adTimer);
            // 180 seconds is three minutes; the ready flag is saved so the next Start restores it.
            if(adTimer >= 180f) {
                adIsReady = true;
                adTimer = 0;
                PlayerPrefs.SetFloat("adtimer", 0);
                PlayerPrefs.SetInt("adrdy", 1);
            }
        }
        // Moves canv onto the hero each frame.
        canv.transform.position = transform.position; 
        //---CamFollow---
        if (CamFollow)
        {
            // DistanceToLeft is positive to the right of LeftEnd, and DistanceToRight is negative
            // to the left of RightEnd.
            DistanceToLeft = transform.position.x - LeftEnd.position.x;
            DistanceToRight = transform.position.x - RightEnd.position.x;

            // Within 45 units of the left end or 50 of the right end, the camera keeps its x and
            // follows only y, so it stops at the edge. Example: LeftEnd at 0 and the hero at x 30
            // gives 30 < 45, so camera x stays put. At exactly 45 or −50 none of the three
            // branches matches and the camera skips that frame.
            if(DistanceToLeft < 45)
            {
                cam.transform.position = new Vector3(cam.transform.position.x, transform.position.y, -45);
            }
            if(DistanceToRight > -50)
            {
                cam.transform.position = new Vector3(cam.transform.position.x, transform.position.y, -45);
            }
            if(DistanceToLeft > 45 && DistanceToRight < -50)
            {
                cam.transform.position = new Vector3(transform.position.x, transform.position.y, -45);
            }
        }
        //-------------
        if(OnGround == true)
        {
            Jump_1 = false;
            GetComponent<Animator>().SetBool("Jump", false);
            if(!JumpAcceleration)
            {GetComponent<Animator>().SetBool("Jumping", false);}
            if(slide)
            {
                GetComponent<Animator>().SetBool("Jump", false);
                GetComponent<Animator>().SetBool("Slide", true);
            }
        }
        //--------------------------------------------------
        if(OnGround == false && !Dead && !useUnMoveMagic && !disabled)
        {
            GetComponent<Animator>().SetBool("Run", false);
            GetComponent<Animator>().SetBool("Idle", false);
            GetComponent<Animator>().SetBool("Sneak", false);
            GetComponent<Animator>().SetBool("Slide", false);
            if(!JumpAcceleration || attack)
            {
                GetComponent<Animator>().SetBool("Jumping", false);
                GetComponent<Animator>().SetBool("Jump", true);
            }
        }
        //--------------------------------------------------
        if(RightMove == false && LeftMove == false && sneak == false && OnGround == true && slide == false && sneakZone == false && DamageTaken == false && !Dead && !useUnMoveMagic && !disabled)
        {
            GetComponent<Animator>().SetBool("Run", false);
            GetComponent<Animator>().SetBool("Sneak", false);
            GetComponent<Animator>().SetBool("Idle", true);
        }
        if(sneak == true && OnGround == true && !Dead && !useUnMoveMagic && slide == false && !disabled)
        {
            GetComponent<Animator>().SetBool("Run", false);
            GetComponent<Animator>().SetBool("Idle", false);
            GetComponent<Animator>().SetBool("Sneak", true);
        }
        //Sneak
        if(sneakZone && !Dead && !slide)
        {
            sneak = true;
        }
        //--------------------------------------------------
        if(DamageTaken && !DamageTakenCooldown && !Dead)
        {
            GetComponent<Animator>().SetBool("Jump", false);
            GetComponent<Animator>().SetBool("Jumping", false);
            GetComponent<Animator>().SetBool("Slide", false);
            GetComponent<Animator>().SetBool("Run", false);
            GetComponent<Animator>().SetBool("Idle", false);
            GetComponent<Animator>().SetBool("Sneak", false);
            attackAnim = 0;
            GetComponent<Animator>().SetFloat("AttackType", 0);
            if(!sneak){GetComponent<Animator>().SetBool("DamageTaken", true); GetComponent<Animator>().SetBool("DamageTakenSneak", false);}
            if(sneak){GetComponent<Animator>().SetBool("DamageTakenSneak", true); GetComponent<Animator>().SetBool("DamageTaken", false);}
            attack = false; attackFor = false;
            slide = false; slideTimer = 0;
            if(enemyDT != null)
            {
                // Knockback is set once per hit. DTSpeed starts at 1300 and is divided by 1.2
                // every 0.04 seconds. Example: after 0.2 seconds there have been five divisions,
                // giving 1300 / 2.488 ≈ 522.
                if(!enemyDTVelocity)
                {
                    rang = (transform.position.x - enemyDT.transform.position.x);
                    DTSpeed = 1300;
                    enemyDTVelocity = true;
                }
                DTTImer += Time.deltaTime;
                if(DTTImer >= 0.04f)
                {
                    DTSpeed /= 1.2f;
                    DTTImer = 0;
                }
                // The push runs along cam's right axis, positive when the hero is to the right of
                // the enemy; when rang is exactly 0 both lines run and their forces cancel.
                if(rang >= 0){GetComponent<Rigidbody2D>().AddForce(cam.transform.right * DTSpeed);}
                if(rang <= 0){GetComponent<Rigidbody2D>().AddForce(cam.transform.right * -DTSpeed);}
            }
            DamageTakenTime += Time.deltaTime;
            // After 0.5 seconds the hit ends, the knockback source is released and the cooldown
            // begins.
            if(DamageTakenTime >= 0.5f)
            {
                GetComponent<Animator>().SetBool("DamageTaken", false);
                GetComponent<Animator>().SetBool("DamageTakenSneak", false);
                GetComponent<Animator>().SetFloat("Attack", 0);
                GetComponent<Animator>().SetFloat("AttackType", 0);
                DamageTakenTime = 0;
                DamageTaken = false;
                DTTImer = 0;
                enemyDT = null;
                enemyDTVelocity = false;
                DamageTakenCooldown = true;
            }
        }
        //-------
        if(DamageTakenCooldown && !Dead)
        {
            DTC += Time.deltaTime;
            DamageTaken = false;
            if(DTC >= 1.1f)
            {
                DTC = 0;
                DamageTakenCooldown = false;
            }
        }
        //--------------------------------------------------
        if(disabled)
        {
            GetComponent<Animator>().SetBool("Jump", false);
            GetComponent<Animator>().SetBool("Jumping", false);
            GetComponent<Animator>().SetBool("Slide", false);
            GetComponent<Animator>().SetBool("Run", false);
            GetComponent<Animator>().SetBool("Idle", false);
            GetComponent<Animator>().SetBool("Sneak", false);
            attackAnim = 0;
            GetComponent<Animator>().SetFloat("AttackType", 0);
            GetComponent<Animator>().SetBool("Disabled", true);
            attack = false; attackFor = false;
            slide = false; slideTimer = 0;
            // The third completed pulse ends the stun and resets the pulse state, so the next stun
            // starts counting from zero.
            if (numberOfDisabledClicks >= 3)
            {
                GetComponent<Animator>().SetBool("Disabled", false);
                numberOfDisabledClicks = 0;
                disabled = false;
                unDisabling = false;
                unDisabledInAnimator = 0;
                unDisablingFor = false;
            }
        }
        // Each pulse rises at 5 per second and falls at 5 per second, about 0.4 seconds in all,
        // and counts one click only when it finishes. Input during a pulse sets unDisabling again
        // without adding a click, so holding a key counts roughly one click every 0.4 seconds.
        if(unDisabling)
        {
            GetComponent<Animator>().SetFloat("unDisabled", unDisabledInAnimator);
            if(!unDisablingFor)
            {
                unDisabledInAnimator += Time.deltaTime * 5;
                if(unDisabledInAnimator >= 1)
                {
                    unDisablingFor = true;
                }
            }
            if(unDisablingFor)
            {
                unDisabledInAnimator -= Time.deltaTime * 5;
                if(unDisabledInAnimator <= 0)
                {
                    unDisabledInAnimator = 0;
                    unDisablingFor = false;
                    numberOfDisabledClicks++;
                    unDisabling = false;
                }
            }
        }
        //--------------------------------------------------
        GetComponent<Animator>().SetFloat("Attack", attackAnim);
        // A swing ramps up for 0.2 seconds, plays the sound at its peak, then ramps down for 0.2
        // seconds with AttackType −1, and clears attack at zero.
        if(attack == true && !DamageTaken && !Dead && !useMovingMagic && !useUnMoveMagic && !disabled)
        {
            if(attackFor == false)
            {
                attackAnim += Time.deltaTime * 5;
                if(attackAnim >= 1){attackFor = true;
                    cam.GetComponent<SoundPlay>().play(attackSound);

    }}
            if(attackFor == true)
            {
                GetComponent<Animator>().SetFloat("AttackType", -1);
                attackAnim -= Time.deltaTime * 5;
                if(attackAnim <= 0){attackAnim = 0;GetComponent<Animator>().SetFloat("AttackType", 0); attackFor = false; attack = false;}
            }

        }
        //--------------------------------------------------
        if(JumpAcceleration == true && !DamageTaken && !Dead && !disabled)
        {
            JumpAccelerationTime += Time.deltaTime;
            GetComponent<Rigidbody2D>().velocity = JumpVelocity;
            sneak = false;
            if(JumpAccelerationTime >= JumpAccelerationTimer)
            {
                JumpAcceleration = false;
                JumpAccelerationTime = 0;
            }
        }
        //-------------------------------------------------
        if(slide == true && !DamageTaken && !Dead && !disabled)
        {
            GetComponent<Animator>().SetBool("Idle", false);
            GetComponent<Animator>().SetBool("Sneak", false);
            GetComponent<Animator>().SetBool("Run", false);
            if(OnGround)
            {
                GetComponent<Animator>().SetBool("Slide", true);
            }
            slideTimer += Time.deltaTime;
            if(slideTimer >= 0.5f)
            {
                slide = false;
                slideTimer = 0;
                GetComponent<Animator>().SetBool("Slide", false);
            }
        }
        //--------------------------------------------------
        if(GetComponent<HeroStats>().health <= 0)
        {
            Dead = true;
        }
        //--------------------------------------------------
        if(Dead == true && deadOne == false)
        {
            GetComponent<Animator>().SetBool("Idle", false);
            GetComponent<Animator>().SetBool("Sneak", false);
            GetComponent<Animator>().SetBool("Run", false);
            GetComponent<Animator>().SetBool("Slide", false);
            GetComponent<Animator>().SetBool("Jump", false);
            GetComponent<Animator>().SetBool("Jumping", false);
            GetComponent<Animator>().SetBool("DamageTaken", false);
            GetComponent<Animator>().SetBool("DamageTakenSneak", false);
            GetComponent<Animator>().SetBool("Dead", true);
            timerDead += Time.deltaTime;
            if(timerDead >= 0.5f)
            {
                loses += 1;
                PlayerPrefs.SetInt(levelNumber + "_loses", loses);
                // The first two deaths on a level show levelFailed; from the third on,
                // levelFailedSkip is shown. Example: a stored count of 2 plus this death gives 3,
                // so the skip panel appears.
                if (PlayerPrefs.GetInt(levelNumber + "_loses") < 3)
                {
                    levelFailed.gameObject.SetActive(true);
                }
                else
                {
                    levelFailedSkip.gameObject.SetActive(true);
                }     
                Control.gameObject.SetActive(false);
                Time.timeScale = 0.0f;
                deadOne = true;
            }
        }
        //--------------------------------------------------
        //--------------------------------------------------
        if(RightMove == true && sneak == false && slide == false && sneakZone == false && DamageTaken == false && !Dead && !useUnMoveMagic && !disabled)
        {
            // Facing is set by turning the transform 0 or 180 degrees about Y, which also flips
            // transform.right for Move.
            transform.rotation = Quaternion.Euler(0, 0, 0);
            slideVector.x = slideSpeed; slideVector.y = 0;
            if(OnGround == true)
            {
                GetComponent<Animator>().SetBool("Idle", false);
                GetComponent<Animator>().SetBool("Sneak", false);
                GetComponent<Animator>().SetBool("Run", true);
            }
             
        }
        //--------------------------------------------------
        if(LeftMove == true && sneak == false && slide == false && sneakZone == false && DamageTaken == false && !Dead && !useUnMoveMagic && !disabled)
        {
            transform.rotation = Quaternion.Euler(0, 180, 0);
            slideVector.x = -slideSpeed; slideVector.y = 0;
            if(OnGround == true)
            {
                GetComponent<Animator>().SetBool("Idle", false);
                GetComponent<Animator>().SetBool("Sneak", false);
                GetComponent<Animator>().SetBool("Run", true);
            }
            
        }
        //Desktop
        if(Input.GetKey(KeyCode.D))
        {
            RunRight();
        }
        if(Input.GetKey(KeyCode.A))
        {
            RunLeft();
        }
        if(Input.GetKeyUp(KeyCode.D))
        {
            RunRightOff();
        }
        if(Input.GetKeyUp(KeyCode.A))
        {
            RunLeftOff();
        }
        if(Input.GetKeyDown(KeyCode.E))
        {
            Attack();
        }
        // The W press also starts a slide when the hero is sneaking on the ground, because Jump
        // handles both.
        if(Input.GetKeyDown(KeyCode.W))
        {
            Jump();
        }
        if(Input.GetKeyUp(KeyCode.W))
        {
            JumpingOff();
        }
        if(Input.GetKey(KeyCode.S))
        {
            Sneak();
        }
        if(Input.GetKeyUp(KeyCode.S))
        {
            SneakOff();
        }
    }
    /// <summary>
    /// Movement runs on the physics step, while the flags that control it are set in Update.
    /// </summary>
    void FixedUpdate()
    {
        Move();
        if(slide == true && DamageTaken == false)
        {
            // slideVector is scaled by the fixed step, so slideSpeed acts as a force per second of
            // physics time.
            this.GetComponent<Rigidbody2D>().AddRelativeForce(slideVector*Time.fixedDeltaTime);
        }
    }
    /// <summary>
    /// Both branches add transform.right, because the 180 degree Y turn for left makes
    /// transform.right point to negative world x.
    /// </summary>
    void Move()
    {
       if(RightMove == true && sneak == false && slide == false && sneakZone == false && DamageTaken == false && !Dead && !useUnMoveMagic && !disabled)
        {
           transform.position += transform.right * Speed * Time.fixedDeltaTime;
        }
        if(LeftMove == true && sneak == false && slide == false && sneakZone == false && DamageTaken == false && !Dead && !useUnMoveMagic && !disabled)
        {
            transform.position += transform.right * Speed * Time.fixedDeltaTime;
        }
    }
        /// <summary>
        /// Any move input made while stunned starts an unDisabling pulse, so pressing inputs is how
        /// a stun is broken.
        /// </summary>
        public void RunRight()
    {
        if(LeftMove == false && Dead == false)
        {
            RightMove = true;
        }
        if(disabled == true)
        {
            unDisabling = true;
        }
    }
    /// <summary>
    /// Only clears the flag; the animation falls back to Idle through Update's idle check.
    /// </summary>
    public void RunRightOff()
    {
        RightMove = false;
    }
     public void RunLeft()
    {
        if(RightMove == false && Dead == false)
        {
            LeftMove = true;
        }
        if(disabled == true)
        {
            unDisabling = true;
        }
    }
    public void RunLeftOff()
    {
        LeftMove = false;
    }
    /// <summary>
    /// The swing is only requested here; Update runs its timing and sound.
    /// </summary>
    public void Attack()
    {
        if(slide == false && DamageTaken == false && !Dead && !useMovingMagic && !useUnMoveMagic && !disabled)
        {
            attack = true;
        }
        if(disabled == true)
        {
            unDisabling = true;
        }
    }
    /// <summary>
    /// From the ground a jump needs OnGround; otherwise the else branch spends the single air jump.
    /// Both reject sneaking, so a press while sneaking goes to the slide branch instead.
    /// </summary>
    public void Jump()
    {
        if(OnGround == true && sneak == false && slide == false && sneakZone == false && DamageTaken == false && !Dead && !useUnMoveMagic && !disabled)
        {
            JumpAcceleration = true;
            sneak = false;
            GetComponent<Animator>().SetBool("Idle", false);
            GetComponent<Animator>().SetBool("Jump", false);
            GetComponent<Animator>().SetBool("Sneak", false);
            GetComponent<Animator>().SetBool("Jumping", true);
            cam.GetComponent<SoundPlay>().play(jumpSound);

        }
        // Jump_1 allows one extra jump in the air. It is cleared only while OnGround is true.
        else if(Jump_1 == false && sneak == false && slide == false && sneakZone == false && DamageTaken == false && !Dead && !useUnMoveMagic && !disabled)
        {
            JumpAcceleration = true;
            Jump_1 = true;
            sneak = false;
            GetComponent<Animator>().SetBool("Idle", false);
            GetComponent<Animator>().SetBool("Jump", false);
            GetComponent<Animator>().SetBool("Sneak", false);
            GetComponent<Animator>().SetBool("Jumping", true);
            cam.GetComponent<SoundPlay>().play(jumpSound);
        }
        // Slides start only from a grounded sneak; the slide branch clears no sneak flag here.
        if(sneak == true && OnGround == true && DamageTaken == false && !Dead && !useMovingMagic && !useUnMoveMagic && slide == false && !disabled)
        {
            slide = true;
            cam.GetComponent<SoundPlay>().play(slideSound);
        }
        if(disabled == true)
        {
            unDisabling = true;
        }
    }
    /// <summary>
    /// Ends the held rise at once, after which gravity takes over from the current velocity.
    /// </summary>
    public void JumpingOff()
    {
        JumpAcceleration = false;
        JumpAccelerationTime = 0;
    }
    /// <summary>
    /// Sneaking is refused mid-slide or mid-hit, but not in the air.
    /// </summary>
    public void Sneak()
    {
        if(slide == false && DamageTaken == false && !Dead)
        {
            sneak = true;
        }
        if(disabled == true)
        {
            unDisabling = true;
        }
    }
    public void SneakOff()
    {
        sneak = false;
    }
    /// <summary>
    /// Runs on every physics step of contact, so repeat damage is held off by the DamageTaken and
    /// cooldown checks rather than by one-time entry.
    /// </summary>
    void OnCollisionStay2D(Collision2D colEnt)
    {
        if(colEnt.collider.tag == "Wall" || colEnt.collider.tag == "BoxWall")
        {
            if(slide == true)
            {
                // Setting the timer straight to its 0.5 limit makes Update end the slide on its
                // next check.
                slideTimer = 0.5f;
            }
        }
        // Dashing makes the hero immune to spikes; otherwise an active shield takes the hit in
        // place of health.
        if(colEnt.collider.tag == "Spikes" && DamageTaken == false && !Dead && !GetComponent<HeroMagic>().dash)
        {
            if (DamageTakenCooldown == false && GetComponent<HeroMagic>().MagicShield == false)
            {
                // The damage amount comes from the spikes' ObjectDamage; the floating text is
                // parented beside textSpawn under the same parent.
                GetComponent<HeroStats>().health -= colEnt.collider.GetComponent<ObjectDamage>().Damage;
                Text instanceText = Instantiate(text, textSpawn.transform.position, Quaternion.identity, textSpawn.transform.parent);
                instanceText.text = "-" + colEnt.collider.GetComponent<ObjectDamage>().Damage;
                cam.GetComponent<SoundPlay>().play(damageTakenSound);
                DamageTaken = true;
            }
            // Breaking the shield starts the damage cooldown without a hit state, so no knockback
            // or hit animation follows.
            if(GetComponent<HeroMagic>().MagicShield == true)
            {
                GetComponent<HeroMagic>().UseMagicShieldOff();
                Instantiate(GetComponent<HeroMagic>().MagicShieldDestroy, GetComponent<HeroMagic>().MagicShieldObject.transform.position, Quaternion.identity);
                cam.GetComponent<SoundPlay>().play(GetComponent<HeroMagic>().MagicShieldDestroySound);
                DamageTakenCooldown = true;
            }
        }
    }
    /// <summary>
    /// The Enemy and EnemyPart branches match, except that a part forwards to its owning enemy
    /// through EnemyParts.enemy.
    /// </summary>
    void OnTriggerStay2D(Collider2D trig)
    {
        // Touching an enemy does no harm while the hero is attacking, flashing or dashing.
        if(trig.tag == "Enemy" && DamageTaken == false && !Dead && attack == false && !useUnMoveMagic && !GetComponent<HeroMagic>().flash && !GetComponent<HeroMagic>().dash)
        {
            // Enemies whose health is already zero or below deal no contact damage.
            if(DamageTakenCooldown == false && GetComponent<HeroMagic>().MagicShield == false && trig.GetComponent<EnemyStats>().Health > 0)
            {
                GetComponent<HeroStats>().health -= trig.GetComponent<EnemyStats>().damage;
                Text instanceText = Instantiate(text, textSpawn.transform.position, Quaternion.identity, textSpawn.transform.parent);
                instanceText.text = "-" + trig.GetComponent<EnemyStats>().damage;
                cam.GetComponent<SoundPlay>().play(damageTakenSound);
                // Stored so Update can push the hero away from this enemy.
                enemyDT = trig.gameObject;
                DamageTaken = true;
            }
            if(GetComponent<HeroMagic>().MagicShield == true)
            {
                GetComponent<HeroMagic>().UseMagicShieldOff();
                Instantiate(GetComponent<HeroMagic>().MagicShieldDestroy, GetComponent<HeroMagic>().MagicShieldObject.transform.position, Quaternion.identity);
                cam.GetComponent<SoundPlay>().play(GetComponent<HeroMagic>().MagicShieldDestroySound);
                DamageTakenCooldown = true;
            }
        }
        if(trig.tag == "EnemyPart" && DamageTaken == false && !Dead && attack == false && !useUnMoveMagic && !GetComponent<HeroMagic>().flash && !GetComponent<HeroMagic>().dash)
        {
            if(DamageTakenCooldown == false && GetComponent<HeroMagic>().MagicShield == false && trig.GetComponent<EnemyParts>().enemy.GetComponent<EnemyStats>().Health > 0)
            {
                GetComponent<HeroStats>().health -= trig.GetComponent<EnemyParts>().enemy.GetComponent<EnemyStats>().damage;
                Text instanceText = Instantiate(text, textSpawn.transform.position, Quaternion.identity, textSpawn.transform.parent);
                instanceText.text = "-" + trig.GetComponent<EnemyParts>().enemy.GetComponent<EnemyStats>().damage;
                cam.GetComponent<SoundPlay>().play(damageTakenSound);
                enemyDT = trig.GetComponent<EnemyParts>().enemy;
                DamageTaken = true;
            }
            if(GetComponent<HeroMagic>().MagicShield == true)
            {
                GetComponent<HeroMagic>().UseMagicShieldOff();
                Instantiate(GetComponent<HeroMagic>().MagicShieldDestroy, GetComponent<HeroMagic>().MagicShieldObject.transform.position, Quaternion.identity);
                cam.GetComponent<SoundPlay>().play(GetComponent<HeroMagic>().MagicShieldDestroySound);
                DamageTakenCooldown = true;
            }
        }
        //DashDamage
        if(trig.tag == "Enemy" && GetComponent<HeroMagic>().dash == true && trig.GetComponent<enemyDamageTaken>().damageTaken == false)
        {
            trig.GetComponent<EnemyStats>().Health -= GetComponent<HeroMagic>().dashDamage;
            Text instanceText = Instantiate(trig.GetComponent<EnemyStats>().text, trig.GetComponent<EnemyStats>().textSpawn.transform.position, Quaternion.identity, trig.GetComponent<EnemyStats>().textSpawn.transform.parent);
            instanceText.text = "-" + GetComponent<HeroMagic>().dashDamage;
            trig.GetComponent<enemyDamageTaken>().damageTaken = true;
            cam.GetComponent<SoundPlay>().play(damageSound);
        }
        //DashDamagePart;
        if(trig.tag == "EnemyPart" && GetComponent<HeroMagic>().dash == true && trig.GetComponent<EnemyParts>().enemy.GetComponent<enemyDamageTaken>().damageTaken == false)
        {
            trig.GetComponent<EnemyParts>().enemy.GetComponent<EnemyStats>().Health -= GetComponent<HeroMagic>().dashDamage;
            Text instanceText = Instantiate(trig.GetComponent<EnemyParts>().enemy.GetComponent<EnemyStats>().text, trig.GetComponent<EnemyParts>().enemy.GetComponent<EnemyStats>().textSpawn.transform.position, Quaternion.identity, trig.GetComponent<EnemyParts>().enemy.GetComponent<EnemyStats>().textSpawn.transform.parent);
            instanceText.text = "-" + GetComponent<HeroMagic>().dashDamage;
            trig.GetComponent<EnemyParts>().enemy.GetComponent<enemyDamageTaken>().damageTaken = true;
            cam.GetComponent<SoundPlay>().play(damageSound);
        }
        //MinimumHealth = 0
        if(trig.GetComponent<EnemyStats>())
        {
            if(trig.GetComponent<EnemyStats>().OnePunch)
            {
                GetComponent<HeroStats>().health = 0;
            } 
        }
        //BoxDestr
        if (trig.tag == "Box" && GetComponent<HeroMagic>().dash == true)
        {
            trig.GetComponent<boxDestr>().destr();
            cam.GetComponent<SoundPlay>().play(damageSound);
        }
        //ArrowDestr
        if(trig.tag == "Missle" && this.GetComponent<HeroMagic>().dash == true)
        {
            trig.GetComponent<EnemyMissle>().destr();
            cam.GetComponent<SoundPlay>().play(damageSound);
        }
    }
    /// <summary>
    /// Saving adrdy as 0 makes the next Start restore adIsReady as false, so the three-minute
    /// countdown runs again before another ad.
    /// </summary>
    public void adv()
    {
        if (Advertisement.IsReady() && adIsReady)
        {
            Advertisement.Show();
            PlayerPrefs.SetInt("adrdy", 0);
        }
    }
}
