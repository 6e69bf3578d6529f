/*
 * Runs the hero's spells as state flags that Update advances each frame with Time.deltaTime
 * timers. Each public Use method checks HeroController and HeroStats conditions and mana, then
 * raises a flag. Fireball, flash, dash and ice thorns are one-shot casts: each holds
 * HeroController.useMovingMagic or useUnMoveMagic while it runs and clears its own flag when its
 * timer ends. Flame, shield and fairy are toggles that charge mana once per full second and switch
 * themselves off through their Off methods once mana drops below 1. FixedUpdate applies the dash
 * push, and Start records the gravity scale that dash restores.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroMagic : MonoBehaviour
{
    //fireball
    [Header("Огненный шар")]
    public bool Fireball;
    /// <summary>
    /// False while the fireball wind-up raises attackAnim, true while it winds back down; it is
    /// reset together with Fireball when the cast finishes.
    /// </summary>
    public bool FireballFor;
    public GameObject fireballObj;
    public Transform fireballSpawn;
    public AudioClip fireballCast;  
    public float fireballDamage;
    /// <summary>
    /// Charged only when the fireball wind-down completes, while flash, dash and ice thorns are
    /// charged as soon as they are cast; UseFireball only checks that mana covers this cost.
    /// </summary>
    public float fireballManaCost;
    //dash
    [Header("Рывок")]
    public bool dash;
    public float dashDamage;
    public float dashManaCost;
    /// <summary>
    /// Seconds elapsed in the current dash; the dash ends and this resets to 0 once it reaches 0.4.
    /// </summary>
    public float dashTimer;
    bool dashSoundPlay;
    /// <summary>
    /// Gravity scale captured in Start; dash sets gravity to 0 each frame and puts this value back
    /// when it ends.
    /// </summary>
    float startGravity;
    //flash
    [Header("Вспышка молнии")]
    public bool flash;
    public float flashDamage;
    public float flashManaCost;
    /// <summary>
    /// Seconds elapsed in the current flash: the sound plays at 0.2 and the cast ends at 0.51.
    /// </summary>
    float flashTimer;
    public AudioClip flashSound;
    bool flashSoundPlay;
    /// <summary>
    /// Set when a flash ends; while true, UseFlashLightning refuses a new flash until flashCooldown
    /// reaches 0.5 seconds.
    /// </summary>
    public bool flashOnCooldown;
    float flashCooldown;
    public GameObject flashScript;
    //flame
    [Header("Пламя")]

    public bool flame;
    public GameObject flameObject;
    public Transform TopTrunk;
    public float flameDamage;

    public AudioClip flameDamageSound;
    public float flameManaCostPerSec;
    /// <summary>
    /// Seconds toward the next flame mana charge; set to 0.25 on shutdown, so the first charge
    /// after the next activation comes after 0.75 s.
    /// </summary>
    float flameManaTimer;
    /// <summary>
    /// Makes the flame shutdown block in Update run only once per turn-off.
    /// </summary>
    bool flameOff;
    public Button flameButtonOn;
    public Button flameButtonOff;

    //ice
    [Header("Ледяные шипы")]
    public bool IceThorns;
    public GameObject IceThornsSpawningObject;
    public Transform IceThornsSpawn;
    float iceTimer;
    public float IceThornManaCost;
    public float IceThornDamage;

    //shield
    [Header("Магический Щит")]
    public bool MagicShield;
    public GameObject MagicShieldObject;
    public GameObject MagicShieldDestroy;
    public float MagicShieldManaCost;
    public float MagicShieldManaCostPerSec;
    /// <summary>
    /// Seconds toward the next shield mana charge; only reset when it reaches 1, so a partial
    /// second carries over to the next activation.
    /// </summary>
    float ShieldManaTimer;
    public AudioClip MagicShieldDestroySound;
    public Button MagicShieldButtonOn;
    public Button MagicShieldButtonOff;

    //fairy
    [Header("Фея")]
    public bool FairyMagic;
    public GameObject Magic_8_Obj;
    public GameObject Fairy;
    public GameObject fairyTrigger;
    public Transform Magic_8_Point;
    /// <summary>
    /// Full 2D distance between the follower and its target point; it scales the movement speed on
    /// both axes.
    /// </summary>
    float distToPointX;
    float distToPointY;
    public float FairyStarDamage;
    public float FairyManaCost;
    public float FairyManaCostPerSec;
    public float AttackPereodic;
    /// <summary>
    /// Seconds toward the next fairy mana charge.
    /// </summary>
    float FairyManaTimer;
    public Button FairyButtonOn;
    public Button FairyButtonOff;


    // Start is called before the first frame update
    void Start()
    {
        // Read once here so the dash can restore the hero's normal gravity after zeroing it.
        startGravity = GetComponent<Rigidbody2D>().gravityScale;
    }

    // Update is called once per frame
    void Update()
    {
        //fireball
        if (Fireball)
        {
            // Wind-up: attackAnim rises at 5 per second, so it reaches 1 about 0.2 s after the
            // cast starts, and then the fireball spawns once.
            if (FireballFor == false)
            {
                GetComponent<HeroController>().sword.SetActive(false);
                GetComponent<HeroController>().attackAnim += Time.deltaTime * 5;
                if(GetComponent<HeroController>().attackAnim >= 1)
                {
                    FireballFor = true;
                    GameObject fireball = Instantiate(fireballObj, fireballSpawn.position, transform.rotation);
                    // The spawned fireball gets a reference back to this hero.
                    fireball.GetComponent<Fireball>().hero = gameObject;
                    GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(fireballCast);
                }
            }
            // This is a separate if, not an else, so the wind-down starts in the same frame the
            // fireball spawns.
            if(FireballFor == true)
            {
                GetComponent<Animator>().SetFloat("AttackType", -1);
                GetComponent<HeroController>().attackAnim -= Time.deltaTime * 5;
                if(GetComponent<HeroController>().attackAnim <= 0)
                {
                    // attackAnim is clamped back to exactly 0 before the sword and the
                    // useMovingMagic lock are restored.
                    GetComponent<HeroController>().attackAnim = 0;
                    GetComponent<Animator>().SetFloat("AttackType", 0);
                    GetComponent<HeroController>().sword.SetActive(true);
                    GetComponent<HeroStats>().mana -= fireballManaCost;
                    GetComponent<HeroController>().useMovingMagic = false;
                    FireballFor = false;
                    Fireball = false;
                }
            }

        }

        //flash
        if (flash)
        {
            // The movement animator bools are cleared so the Flash state can play; the Magic float
            // picks the variant: 0 flash, 1 dash, 2 ice thorns.
            GetComponent<Animator>().SetBool("Jump", false);
            GetComponent<Animator>().SetBool("Jumping", false);
            GetComponent<Animator>().SetBool("Slide", false);
            GetComponent<Animator>().SetBool("Run", false);
            GetComponent<Animator>().SetBool("Idle", false);
            GetComponent<Animator>().SetBool("Sneak", false);
            GetComponent<Animator>().SetBool("Flash", true);
            GetComponent<Animator>().SetFloat("Magic", 0);
            flashTimer += Time.deltaTime;
            // flashSoundPlay makes the sound play only once per cast, on the first frame at or
            // past 0.2 s.
            if(flashSoundPlay == false &&  flashTimer >= 0.2f)
            {
                GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(flashSound);
                flashSoundPlay = true;
            }
            // At 0.51 s the useUnMoveMagic lock is released and the 0.5 s cooldown starts.
            if (flashTimer >= 0.51f)
            {
                flashTimer = 0;
                GetComponent<HeroController>().useUnMoveMagic = false;
                GetComponent<Animator>().SetBool("Flash", false);
                flashSoundPlay = false;
                flash = false;
                flashOnCooldown = true;
            }
        }

        //flash cooldown
        if (flashOnCooldown)
        {
            // Cooldown runs in every frame independently of other spells; e.g. a 0.51 s flash
            // followed by a 0.5 s cooldown means about 1 s between casts.
            flashCooldown += Time.deltaTime;
            if(flashCooldown >= 0.5f)
            {
                flashCooldown = 0;
                flashOnCooldown = false;
            }
        }

        //dash
        if (dash)
        {
            GetComponent<Animator>().SetBool("Jump", false);
            GetComponent<Animator>().SetBool("Jumping", false);
            GetComponent<Animator>().SetBool("Slide", false);
            GetComponent<Animator>().SetBool("Run", false);
            GetComponent<Animator>().SetBool("Idle", false);
            GetComponent<Animator>().SetBool("Sneak", false);
            GetComponent<Animator>().SetBool("Flash", true);
            GetComponent<Animator>().SetFloat("Magic", 1);
            // Velocity is zeroed and gravity disabled every frame, so the hero's displacement
            // during the dash comes from the force FixedUpdate adds between these resets.
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            GetComponent<Rigidbody2D>().gravityScale = 0;
            dashTimer += Time.deltaTime;

            //dashSound
            if (dashSoundPlay == false)
            {
                GetComponent<HeroController>().cam.GetComponent<SoundPlay>().play(GetComponent<HeroController>().slideSound);
                dashSoundPlay = true;
            }

            // After 0.4 s the lock is released, the animator returns to Idle and the saved gravity
            // is restored.
            if (dashTimer >= 0.4f)
            {
                GetComponent<HeroController>().useUnMoveMagic = false;
                GetComponent<Animator>().SetBool("Flash", false);
                GetComponent<Animator>().SetBool("Idle", true);
                GetComponent<Rigidbody2D>().gravityScale = startGravity;
                dashTimer = 0;
                dashSoundPlay = false;
                dash = false;
            }
        }

        //flame
        if (flame)
        {
            // The flame object follows TopTrunk every frame while active.
            flameObject.transform.position = TopTrunk.position;
            flameOff = false;
            flameManaTimer += Time.deltaTime;
            // Mana is charged per full second; e.g. with flameManaCostPerSec 5, holding the flame
            // for 3 s triggers charges at 1, 2 and 3 s, costing 15.
            if(flameManaTimer >= 1)
            {
                flameManaTimer = 0;
                GetComponent<HeroStats>().mana -= flameManaCostPerSec;
            }
            // Below 1 mana the flame switches itself off through UseFlameOff, which also swaps the
            // UI buttons back.
            if(GetComponent<HeroStats>().mana < 1)
            {
                UseFlameOff();
            }
        }
        // Runs once after each turn-off; since flameOff starts false, the first Update with flame
        // off also deactivates flameObject.
        if(flame == false && flameOff == false)
        {
            flameObject.SetActive(false);
            flameOff = true;
            flameManaTimer = 0.25f;
        }

        //ice
        if (IceThorns)
        {
            GetComponent<Animator>().SetBool("Jump", false);
            GetComponent<Animator>().SetBool("Jumping", false);
            GetComponent<Animator>().SetBool("Slide", false);
            GetComponent<Animator>().SetBool("Run", false);
            GetComponent<Animator>().SetBool("Idle", false);
            GetComponent<Animator>().SetBool("Sneak", false);
            GetComponent<Animator>().SetBool("Flash", true);
            GetComponent<Animator>().SetFloat("Magic", 2);
            iceTimer += Time.deltaTime;

            // After 0.5 s of the cast animation, a thorn spawner appears at IceThornsSpawn and the
            // lock is released; mana was already charged by UseIceThorns.
            if (iceTimer >= 0.5f)
            {
                iceTimer = 0;
                GetComponent<HeroController>().useUnMoveMagic = false;
                GetComponent<Animator>().SetBool("Flash", false);
                GetComponent<Animator>().SetBool("Idle", true);
                GameObject spawnIces = Instantiate(IceThornsSpawningObject, IceThornsSpawn.position, transform.rotation);
                // The spawner passes this hero reference on to every thorn it creates, and each
                // thorn reads its damage from this component.
                spawnIces.GetComponent<IceThornSpawning>().hero = gameObject;

                IceThorns = false;
            }
        }

        //MagicShield
        if (MagicShield)
        {
            // Shield drain uses the same per-second charging and below-1 shutdown as the flame.
            ShieldManaTimer += Time.deltaTime;
            if (ShieldManaTimer >= 1)
            {
                ShieldManaTimer = 0;
                GetComponent<HeroStats>().mana -= MagicShieldManaCostPerSec;
            }
            if (GetComponent<HeroStats>().mana < 1)
            {
                UseMagicShieldOff();
            }
        }

        //fairy
        if (FairyMagic)
        {
            // Speed is twice the current distance, so the follower slows as it closes in; e.g. at
            // distance 2 it moves 4 units per second along each axis still off target.
            distToPointX = Vector2.Distance(Magic_8_Obj.transform.position, Magic_8_Point.position);
            // The checks compare world x and y, but movement is along the follower's own right and
            // up vectors.
            if (Magic_8_Obj.transform.position.x > Magic_8_Point.position.x)
            {
                Magic_8_Obj.transform.position -= Magic_8_Obj.transform.right * distToPointX * 2 * Time.deltaTime;
                // The fairy is flipped 180 degrees around y to face the direction the follower
                // moves in.
                Fairy.transform.rotation = Quaternion.Euler(0, 180, 0);
            }
            if (Magic_8_Obj.transform.position.x < Magic_8_Point.position.x)
            {
                Magic_8_Obj.transform.position += Magic_8_Obj.transform.right * distToPointX * 2 * Time.deltaTime;
                Fairy.transform.rotation = Quaternion.Euler(0, 0, 0);
            }
            if (Magic_8_Obj.transform.position.y > Magic_8_Point.position.y)
            {
                Magic_8_Obj.transform.position -= Magic_8_Obj.transform.up * distToPointX * 2 * Time.deltaTime;
            }
            if (Magic_8_Obj.transform.position.y < Magic_8_Point.position.y)
            {
                Magic_8_Obj.transform.position += Magic_8_Obj.transform.up * distToPointX * 2 * Time.deltaTime;
            }

            FairyManaTimer += Time.deltaTime;
            if(FairyManaTimer >= 1)
            {
                GetComponent<HeroStats>().mana -= FairyManaCostPerSec;
                FairyManaTimer = 0;
            }
            // Below 1 mana the fairy switches off through UseFairyOff.
            if (GetComponent<HeroStats>().mana < 1)
            {
                UseFairyOff();
            }
            // The fairy is snapped onto the follower after it moves, so it trails Magic_8_Point
            // with the same easing.
            Fairy.transform.position = Magic_8_Obj.transform.position;
        }
    }

    private void FixedUpdate()
    {
        //dash
        if (dash)
        {
            // The slide vector is applied relative to the hero's rotation and scaled by the fixed
            // step, once per physics step while dash is set.
            GetComponent<Rigidbody2D>().AddRelativeForce(GetComponent<HeroController>().slideVector* Time.fixedDeltaTime);
        }
    }

    public void UseFireball()
    {
        // Requires the hero to be unhurt, alive, not attacking or sliding, free of moving magic,
        // not disabled, and to have enough mana; unlike the other one-shot spells, there is no
        // sneak-zone check.
        if(GetComponent<HeroController>().DamageTaken == false && GetComponent<HeroController>().Dead == false &&GetComponent<HeroStats>().mana >= fireballManaCost && GetComponent<HeroController>().attack == false && GetComponent<HeroController>().slide == false && GetComponent<HeroController>().useMovingMagic == false &&  GetComponent<HeroController>().disabled == false)
        {
            GetComponent<HeroController>().useMovingMagic = true;
            Fireball = true;
        }
        // When the hero is disabled, the cast is refused and unDisabling is set instead.
        if(GetComponent<HeroController>().disabled == true)
        {
            GetComponent<HeroController>().unDisabling = true;
        }
    }

    public void UseFlashLightning()
    {
        // Flash also needs no unmoving magic running, no sneak zone, no flash in progress and no
        // cooldown; its cost is charged immediately.
        if (GetComponent<HeroController>().DamageTaken == false && GetComponent<HeroController>().Dead == false && GetComponent<HeroStats>().mana >= flashManaCost && GetComponent<HeroController>().attack == false && GetComponent<HeroController>().slide == false && GetComponent<HeroController>().useUnMoveMagic == false && GetComponent<HeroController>().sneakZone == false &&flash == false && flashOnCooldown == false && GetComponent<HeroController>().disabled == false)
        {
            GetComponent<HeroController>().useUnMoveMagic = true;
            flash = true;
            GetComponent<HeroStats>().mana -= flashManaCost;
            
        }
        if (GetComponent<HeroController>().disabled == true)
        {
            GetComponent<HeroController>().unDisabling = true;
        }
    }

    public void UseDash()
    {
        // Dash uses the same conditions as flash, apart from the cooldown, and is charged
        // immediately.
        if (GetComponent<HeroController>().DamageTaken == false && GetComponent<HeroController>().Dead == false && GetComponent<HeroStats>().mana >= dashManaCost && GetComponent<HeroController>().attack == false && GetComponent<HeroController>().slide == false && GetComponent<HeroController>().useUnMoveMagic == false && GetComponent<HeroController>().sneakZone == false &&  dash == false && GetComponent<HeroController>().disabled == false)
        {
            GetComponent<HeroController>().useUnMoveMagic = true;
            dash = true;
            GetComponent<HeroStats>().mana -= dashManaCost;

        }
        if(GetComponent<HeroController>().disabled == true)
        {
            GetComponent<HeroController>().unDisabling = true;
        }
    }

    public void UseFlame()
    {
        // Toggles only require mana for one second of drain, an unhurt hero, and a hero that is
        // not disabled.
        if(GetComponent<HeroStats>().mana >= flameManaCostPerSec && GetComponent<HeroController>().DamageTaken == false && GetComponent<HeroController>().disabled == false)
        {
            flame = true;
            flameObject.SetActive(true);
            // Presetting the sound timer to its period makes the flaming script play its sound on
            // its first Update.
            flameObject.GetComponent<flaming>().soundTimer = flameObject.GetComponent<flaming>().pereodicSound;
            flameButtonOn.gameObject.SetActive(false);
            flameButtonOff.gameObject.SetActive(true);
        }
        if (GetComponent<HeroController>().disabled == true)
        {
            GetComponent<HeroController>().unDisabling = true;
        }
    }

    /// <summary>
    /// Only clears the flag and hides the object and button; Update's shutdown block then sets
    /// flameOff and the 0.25 s timer.
    /// </summary>
    public void UseFlameOff()
    {
        flame = false;
        flameObject.SetActive(false);
        flameButtonOff.gameObject.SetActive(false);
        flameButtonOn.gameObject.SetActive(true);
    }

    public void UseIceThorns()
    {
        // Ice thorns add a grounded requirement to the flash conditions.
        if(GetComponent<HeroController>().DamageTaken == false && GetComponent<HeroController>().Dead == false && GetComponent<HeroStats>().mana >= IceThornManaCost &&   GetComponent<HeroController>().attack == false && GetComponent<HeroController>().slide == false && GetComponent<HeroController>().useUnMoveMagic == false && GetComponent<HeroController>().sneakZone == false && IceThorns == false && GetComponent<HeroController>().OnGround == true &&  GetComponent<HeroController>().disabled == false)
        {
            GetComponent<HeroController>().useUnMoveMagic = true;
            IceThorns = true;
            GetComponent<HeroStats>().mana -= IceThornManaCost;
        }
        if (GetComponent<HeroController>().disabled == true)
        {
            GetComponent<HeroController>().unDisabling = true;
        }
    }

    public void UseMagicShield()
    {
        // The shield object stays active until UseMagicShieldOff runs, either from the Off button,
        // from the mana check in Update, or from MagicShop.enquip.
        if (GetComponent<HeroStats>().mana >= MagicShieldManaCostPerSec && GetComponent<HeroController>().DamageTaken == false &&  GetComponent<HeroController>().disabled == false)
        {
            MagicShield = true;
            MagicShieldObject.SetActive(true);
            MagicShieldButtonOn.gameObject.SetActive(false);
            MagicShieldButtonOff.gameObject.SetActive(true);
        }
        if (GetComponent<HeroController>().disabled == true)
        {
            GetComponent<HeroController>().unDisabling = true;
        }
    }

    public void UseMagicShieldOff()
    {
        MagicShield = false;
        MagicShieldObject.SetActive(false);
        MagicShieldButtonOn.gameObject.SetActive(true);
        MagicShieldButtonOff.gameObject.SetActive(false);
    }

    /// <summary>
    /// The follower is reset onto Magic_8_Point so each activation starts with the fairy at its
    /// target.
    /// </summary>
    public void UseFairy()
    {
        if (GetComponent<HeroStats>().mana >= FairyManaCostPerSec && GetComponent<HeroController>().DamageTaken == false && GetComponent<HeroController>().disabled == false)
        {
            FairyMagic = true;
            Magic_8_Obj.SetActive(true);
            Fairy.SetActive(true);
            fairyTrigger.SetActive(true);
            Magic_8_Obj.transform.position = Magic_8_Point.position;
            FairyButtonOn.gameObject.SetActive(false);
            FairyButtonOff.gameObject.SetActive(true);
        }
        if (GetComponent<HeroController>().disabled == true)
        {
            GetComponent<HeroController>().unDisabling = true;
        }
    }

    /// <summary>
    /// Hides the follower, the fairy and its trigger together; the same method runs on mana
    /// exhaustion and on spell swaps in MagicShop.
    /// </summary>
    public void UseFairyOff()
    {
        FairyMagic = false;
        Magic_8_Obj.SetActive(false);
        Fairy.SetActive(false);
        fairyTrigger.SetActive(false); 
        FairyButtonOn.gameObject.SetActive(true);
        FairyButtonOff.gameObject.SetActive(false);
    }
}
