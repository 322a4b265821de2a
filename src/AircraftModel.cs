/*
 * Simulates the player's 2D aircraft as a state machine over integer status codes: standby on an
 * airstrip, takeoff, flying, stalling, landing and dead. FixedUpdate drives it each physics step.
 * It burns fuel, steers the landing approach, refills stores on standby, pitches up for takeoff
 * and handles stall recovery. It then derives speed from thrust, drag and a heading-dependent
 * gravity term and moves the object along its own x axis. OnTriggerEnter2D turns collisions and
 * bullet hits into damage, crashing or death, and ground contact schedules a respawn or game over
 * with Invoke. Input arrives through playerAdjustAngle, setShootState and dropBomb, and all HUD,
 * pool and airstrip access goes through the GameControl.instance and ObjectPool.instance
 * singletons.
 */
using UnityEngine;
using System.Collections.Generic;

public class AircraftModel : MonoBehaviour
{
    /// <summary>
    /// Status codes are compared by value, so status holds one of these six ints.
    /// </summary>
    public static int TAKEOFF = 1;
    public static int FLYING = 2;
    public static int STALLING = 3;
    public static int LANDING = 4;
    public static int STANDBY = 0;
    public static int DEAD = 5;


    /// <summary>
    /// Takeoff direction codes: RIGHT puts the heading at 0 degrees and LEFT at 180.
    /// </summary>
    public static int LEFT = 1;
    public static int RIGHT = 0;

    private int status = AircraftModel.STANDBY;
    private int takeoffDirection = AircraftModel.RIGHT;

    /// <summary>
    /// Heading in degrees, left unbounded and normalised with Mathf.Repeat(angle, 360) wherever it
    /// is compared. 0 points right and 180 points left.
    /// </summary>
    private float angle = 0;
    /// <summary>
    /// Heading to swing toward during a stall, set once when the stall begins.
    /// </summary>
    private float targetAngle;

    private float speed;
    private float thrust;
    private float gravity;
    private float drag;

    private float cruiseSpeed;
    private float weight;

    private float turnRate;

    private Vector3 velocity;
    private Vector3 shootVelocity;

    /// <summary>
    /// True while localScale.y is negated, so the sprite stays upright while the heading is in the
    /// left half.
    /// </summary>
    private bool flipped = false;

    /// <summary>
    /// Enemy bullets add 1 per hit, and every collision jumps it straight to
    /// Constants.damageList["player"].
    /// </summary>
    private float damage = 0;
    private float fuel;

    private bool isCrashing;
    private bool shootState = false;

    private int ammo;
    private int bombs;

    /// <summary>
    /// Shared by shoot and dropBomb, so firing either one delays the other by shootDelay.
    /// </summary>
    private float lastFiredTime = 0;
    private float shootDelay = 0.1f;

    private Animator animator;

    private GameObject smoke;

    private float controlSensitivity;

    public GameObject aliveSprite;
    public GameObject deadSprite;

    public Transform gunBarrel;
    public AudioClip bulletSound;

    private int lives = Constants.playerLives;

    private AudioSource[] audioSource;
    private AudioSource bulletAudioSource;
    private AudioSource engineAudioSource;

    private void Awake()
    {
        // Component order matters: the first AudioSource plays bullets and the second plays the
        // engine.
        audioSource = this.GetComponents<AudioSource>();
        bulletAudioSource = audioSource[0];
        engineAudioSource = audioSource[1];

        animator = GetComponentInChildren<Animator> ();

        // Animator speed is set to 0 on death and restored to 3 in resetPlayer.
        animator.speed = 3;
    }

	void Start ()
    {
        // Per-step tuning. In level flight speed settles where thrust equals drag, which is speed
        // * thrust / cruiseSpeed, so at 0.11 drag is 0.0006 and the plane holds cruiseSpeed.
        thrust = 0.0006f; 
        cruiseSpeed = 0.11f; 
        weight = 0.0007f; 
		speed = 0.0f;
        shootDelay = 0.1f;
        turnRate = 3.5f;

        lives = Constants.playerLives;

        fuel = Constants.playerFuel;
        ammo = Constants.playerAmmo;
        bombs = Constants.playerBombs;

        // takeoffDirection is RIGHT unless a landing has changed it.
        if(takeoffDirection == AircraftModel.RIGHT)
        {
            angle = 0;
        }
        else
        {
            angle = 180;
        }

        // A stored preference of 0.5, which is also the default, gives 1 + 15 = 16. A value of 0
        // gives 1.
        controlSensitivity = 1 + 30 * PlayerPrefs.GetFloat("control sensitivity", 0.5f);

        startEngineSound();
	}

    /// <summary>
    /// Structures and objects only hurt the plane outside takeoff, landing and standby. Fighters
    /// and bombers only hurt it when mid-air collisions are enabled. Enemy bullets hit in any
    /// status, and the ground hits in any status except dead.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        if ((status != AircraftModel.TAKEOFF) &&
            (status != AircraftModel.LANDING) &&
            (status != AircraftModel.STANDBY))
        {
            // Tags containing "usa" or "jap" are struck structures. The struck object is expected
            // to carry GunBarrel if its tag contains "AAGunBarrel", and AirstripStructures
            // otherwise, so it can be destroyed and, for structures, scored.
            if (collision.gameObject.tag.Contains("usa") ||
               collision.gameObject.tag.Contains("jap") ||
                collision.gameObject.tag == "Dead Object")
            {  
                showExplosion(transform.position);

                //if colliding with the ground or an object
                if (!isCrashing)
                {
                    isCrashing = true;

                    startSmoke();

                    damage = Constants.damageList["player"];
                    setDamageBar();
                }

                if (collision.gameObject.tag != "Dead Object")
                {
                    if (collision.gameObject.tag.Contains("AAGunBarrel"))
                    {
                        collision.gameObject.GetComponent<GunBarrel>().killObject();
                    }
                    else
                    {
                        collision.gameObject.GetComponent<AirstripStructures>().killObject();
                        collision.gameObject.GetComponent<AirstripStructures>().addScore();
                    }
                }

                
            }

            // Vegetation and village objects are blown up and deactivated as well as crashing the
            // plane.
            if ((collision.gameObject.tag == "Vegetation" ||
                collision.gameObject.tag == "Village"))
            {
                showExplosion(transform.position);

                //if colliding with the ground or an object
                if (!isCrashing)
                {
                    isCrashing = true;

                    startSmoke();

                    damage = Constants.damageList["player"];
                    setDamageBar();
                }

                showExplosion(collision.gameObject.transform.position);
                collision.gameObject.SetActive(false);
            }
        }

        // The "mid air collisions" setting is off by default, so fighters and bombers pass through
        // unless it is enabled.
        if ( (collision.gameObject.tag.Contains("Fighter") ||
            collision.gameObject.tag.Contains("Bomber")) )
        {
            if (GameControl.instance.getBoolPref("mid air collisions", false) &&
                status != AircraftModel.STANDBY && status != AircraftModel.TAKEOFF)
            {
                showExplosion(transform.position);

                if (!isCrashing && status != AircraftModel.DEAD)
                {
                    isCrashing = true;

                    startSmoke();

                    damage = Constants.damageList["player"];
                    setDamageBar();
                }
            }
        }

        // Damage is compared with a strict greater-than. With a maximum of 10, the eleventh hit
        // starts the crash. No status check is made, so hits on standby count too.
        if (collision.gameObject.tag == "Enemy Bullet")
        {
            damage++;

            setDamageBar();

            if (damage > Constants.damageList["player"])
            {
                if (!isCrashing && status != AircraftModel.DEAD)
                {
                    showExplosion(transform.position);

                    isCrashing = true;
                    startSmoke();
                }
            }
        }

        // Ground contact is the only way to reach DEAD. The plane stops, the death sequence plays,
        // one life is lost and a follow-up is scheduled 5 seconds later.
        if (collision.gameObject.tag == "Ground" && (status != AircraftModel.DEAD))
        {
            status = AircraftModel.DEAD;

            aliveSprite.SetActive(false);
            deadSprite.SetActive(true);

            speed = 0;
            velocity = new Vector3();

            // Detaches the smoke and shows the final explosion before the sprites and sound
            // change.
            killAircraft();

            lives--;

            animator.speed = 0;

            stopEngineSound();

            damage = Constants.damageList["player"];
            setDamageBar();

            GameControl.instance.setPlayerLives(lives);

            if (lives <= 0)
            {
                Invoke("endOfGame", 5);
            }
            else
            {
                Invoke("resetPlayer", 5);
            }               
        }
    }

    private void startSmoke()
    {
        // Smoke is parented to the plane so it trails along. If the pool has none free, smoke
        // stays null and the crash just has no trail.
        smoke = ObjectPool.instance.GetPooledAircraftSmoke();

        if (smoke != null)
        {
            smoke.transform.parent = this.transform;
            smoke.transform.position = this.transform.position;
            smoke.SetActive(true);
        }
    }

    private void showExplosion(Vector3 position)
    {
        GameObject explosion = ObjectPool.instance.GetPooledSmallExplosion();

        if (explosion != null)
        {
            explosion.transform.position = position;
            explosion.SetActive(true);
        }
    }

    /// <summary>
    /// Unparenting leaves the smoke at the wreck. Emission stops but live particles finish, and
    /// FixedUpdate returns it to the pool once they are gone.
    /// </summary>
    private void killAircraft()
    {
        if (smoke != null)
        {
            smoke.transform.parent = null;
            smoke.GetComponent<ParticleSystem>().Stop(true, ParticleSystemStopBehavior.StopEmitting);
        }

        showExplosion(transform.position);
    }

    void FixedUpdate ()
    {
        // Pitch rises with speed: 0.8 at rest and 1.1 at cruiseSpeed.
        engineAudioSource.pitch = 0.8f + (speed / cruiseSpeed) * 0.3f;

        if (status != AircraftModel.STANDBY && status != AircraftModel.DEAD)
        {   
            // Fuel burns 0.005 per step in every state except standby and dead. Below zero the
            // engine stops and the crash path starts, but status itself is not changed here.
            fuel = fuel - 0.005f;
            GameControl.instance.setFuelBar(fuel);

            if (fuel < 0)
            {
                stopEngineSound();
                isCrashing = true;
            }
        }

        // The land button is offered only while flying inside an airstrip's approach window.
        if (status == AircraftModel.FLYING)
        {
            if (inLandingPosition())
            {
                GameControl.instance.setLandButtonState(true);
            } else
            {
                GameControl.instance.setLandButtonState(false);
            }
        }

        if (shootState)
        {
            shoot();
        }
        
        // Returns finished smoke to the pool so the reference can be reused for the next crash.
        if (smoke != null && !smoke.GetComponent<ParticleSystem>().IsAlive(true))
        {
            smoke.SetActive(false);
            smoke = null;
        }

        // On landing, wheels come down below y 2. Above y 0.28 the nose is eased toward a 20
        // degree descent: 200 facing left, 340 facing right. Below it the nose is levelled to 180
        // or 360. Speed then decays without thrust until it drops under 0.01.
        if (status == AircraftModel.LANDING)
        {
            if (transform.position.y < 2 && !animator.GetBool("wheelsDown"))
            {
                animator.SetBool("wheelsDown", true);
            }

            //if the plane is above the ground
            if (transform.position.y > 0.28)
            {
                if (Mathf.Repeat(angle, 360) > 90 &&
                    Mathf.Repeat(angle, 360) < 265)
                {
                    // Facing left, the angle rises from 180 toward 200, which points the nose down
                    // and to the left.
                    if (Mathf.Repeat(angle, 360) < 200)
                    {
                        angle += 0.7f;
                    }
                    
                }
                else if (Mathf.Repeat(angle, 360) > 340 ||
                        Mathf.Repeat(angle, 360) < 90)
                {
                    angle -= 0.7f;
                }
            }
            else if (transform.position.y < 0.28)
            {
                if (Mathf.Repeat(angle, 360) > 90 &&
                        Mathf.Repeat(angle, 360) < 265)
                {
                    // Clamps at exactly 180 so the level-off never overshoots.
                    if (Mathf.Repeat(angle, 360) > 180)
                    {
                        angle -= 0.7f;

                        if (Mathf.Repeat(angle, 360) < 180)
                        {
                            angle = 180;
                        }
                    }
                    
                    
                    // Without thrust and with the plane level, speed shrinks by a factor of about
                    // 0.9945 per step, so from 0.11 it takes roughly 440 steps to fall below 0.01.
                    // Landing heading left sets the next takeoff to RIGHT, the opposite direction.
                    if (speed < 0.01)
                    {
                        takeoffDirection = AircraftModel.RIGHT;
                        landPlayer();
                    }
                }
                else
                {
                    if (Mathf.Repeat(angle, 360) < 360)
                    {
                        angle += 0.7f;

                        // Wrapping past 360 into the low range snaps the heading to 360, which is
                        // level facing right.
                        if (Mathf.Repeat(angle, 360) < 90)
                        {
                            angle = 360;
                        }
                    }
                    
                

                    if (speed < 0.01)
                    {
                        // Landing heading right sets the next takeoff to LEFT.
                        takeoffDirection = AircraftModel.LEFT;
                        landPlayer();
                    }
                }
            }
        }
        
        
        // While parked, each step removes 0.1 damage and adds 1 ammo, 1 bomb and 0.2 fuel, each
        // capped at its full value. The HUD is updated only while something is still refilling.
        if(status == AircraftModel.STANDBY)
        {
            if(damage > 0)
            {
                damage = damage - 0.1f;

                if(damage < 0)
                {
                    damage = 0;
                }

                setDamageBar();
            }

            if (ammo < Constants.playerAmmo)
            {
                ammo++;

                if(ammo > Constants.playerAmmo)
                {
                    ammo = Constants.playerAmmo;
                }

                GameControl.instance.setAmmoBar(ammo);
            }

            if (bombs < Constants.playerBombs)
            {
                bombs++;

                if (bombs > Constants.playerBombs)
                {
                    bombs = Constants.playerBombs;
                }

                GameControl.instance.setBombBar(bombs);
            }

            if (fuel < Constants.playerFuel)
            {
                fuel = fuel + 0.2f;

                if (fuel > Constants.playerFuel)
                {
                    fuel = Constants.playerFuel;
                }

                GameControl.instance.setFuelBar(fuel);
            }

            // A crash starting on the strip, for example from bullet hits, moves the plane into
            // takeoff so the crash steering below can run.
            if (isCrashing)
            {
                status = TAKEOFF;
            }   
        }

        // Above 70% of cruise speed (0.077) the nose rotates up 0.7 degrees per step: the angle
        // rises facing right and falls facing left. Passing y 2.5 switches to flying and retracts
        // the wheels.
        if (status == AircraftModel.TAKEOFF)
        {
            if (!isCrashing)
            {
                if (speed > cruiseSpeed * 0.7)
                {
                    if (Mathf.Repeat(angle, 360) > 90 && Mathf.Repeat(angle, 360) < 270)
                    {
                        angle -= 0.7f;
                    }
                    else
                    {
                        angle += 0.7f;
                    }
                }

                if (transform.position.y > 2.5f)
                {
                    status = AircraftModel.FLYING;
                    animator.SetBool("wheelsDown", false);
                }
            }
            else
            {
                // A crashing plane noses down 0.4 degrees per step instead of climbing.
                if(Mathf.Repeat(angle, 360) > 90 && Mathf.Repeat(angle, 360) < 265)
                {
                    angle += 0.4f;
                }
                else
                {
                    angle -= 0.4f;
                }
            }
        }

        

        if (status == AircraftModel.FLYING)
        {
            // A crashing plane ignores input, since playerAdjustAngle checks isCrashing, and its
            // nose is forced down 0.4 degrees per step.
            if (isCrashing)
            {
                if (Mathf.Repeat(angle, 360) > 90 && Mathf.Repeat(angle, 360) < 265)
                {
                    angle += 0.4f;
                }
                else
                {
                    angle -= 0.4f;
                }
            }

            // Below 30% of cruise speed (0.033) the plane stalls. targetAngle mirrors the heading
            // across the vertical: 80 becomes -80, nose down to the right, and 100 becomes 260,
            // nose down to the left.
            if (speed < cruiseSpeed * 0.3)
            {
                status = AircraftModel.STALLING;

                if(Mathf.Repeat(angle, 360) > 90)
                {
                    targetAngle = angle + 2 * (180 - Mathf.Repeat(angle, 360));
                } else if (Mathf.Repeat(angle, 360) <= 90)
                {
                    targetAngle = angle - 2 * Mathf.Repeat(angle, 360);
                }
            }
        }

        // Swings 5 degrees per step on the raw, unwrapped angle until within 6 degrees of the
        // target. Flight resumes once speed passes 60% of cruise (0.066).
        if (status == AircraftModel.STALLING)
        {
            if (angle < targetAngle - 6)
            {
                angle += 5f;
            } else if (angle > targetAngle + 6)
            {
                angle -= 5f;
            }

            if(speed > cruiseSpeed * 0.6)
            {
                status = AircraftModel.FLYING;
            }
        }

        // Nothing moves once dead. shootVelocity always points along the heading at cruiseSpeed,
        // including on standby, so bullets leave along the nose.
        if(status != AircraftModel.DEAD)
        {
            transform.eulerAngles = new Vector3(0, 0, angle);

            float cosAngle = Mathf.Cos(angle * Mathf.Deg2Rad);
            float sinAngle = Mathf.Sin(angle * Mathf.Deg2Rad);

            Vector3 directVector = new Vector3(cosAngle, sinAngle, 0);
            shootVelocity = directVector * cruiseSpeed;

            if (status != AircraftModel.STANDBY)
            {

                // Gravity is weight times the sine of the heading. Climbing straight up it is
                // 0.0007, which beats the 0.0006 thrust, so a steep climb bleeds speed toward a
                // stall and a dive adds speed.
                drag = speed / (cruiseSpeed / thrust);
                gravity = weight * Mathf.Sin(angle * Mathf.Deg2Rad);

                // Landing removes thrust, so the plane only coasts and slows down.
                if (status != AircraftModel.LANDING)
                {
                    speed = speed + thrust - drag - gravity;
                }
                else
                {
                    speed = speed - drag - gravity;
                }
                

                // velocity is the world-space form of the local translate below. It is handed to
                // bombs and exposed through getVelocity.
                velocity = directVector * speed;
               
                transform.Translate(new Vector3(speed, 0, 0));
            }
            
        }

        // Flips the sprite once on entering the left half and again on leaving it. flipped stops
        // the scale being negated every step.
        if(Mathf.Repeat(angle, 360) > 90 && Mathf.Repeat(angle, 360) < 270 && flipped == false)
        {
            flip();
            flipped = true;
        } else if(Mathf.Repeat(angle, 360) < 90 || Mathf.Repeat(angle, 360) > 270)
        {
            if(flipped == true)
            {
                flip();
                flipped = false;
            }
        }
    }

    /// <summary>
    /// Bombs drop only while flying and share the fire delay with the guns. Each bomb starts with
    /// the aircraft's current velocity.
    /// </summary>
    public void dropBomb()
    {
        if (Time.time > (lastFiredTime + shootDelay) && bombs > 0 && status == AircraftModel.FLYING)
        {
            lastFiredTime = Time.time;

            bombs--;

            GameControl.instance.setBombBar(bombs);

            GameObject bomb = ObjectPool.instance.GetPooledPlayerBomb();

            if (bomb != null)
            {
                bomb.SetActive(true);

                bomb.transform.position = transform.position;
                bomb.transform.rotation = transform.rotation;

                bomb.GetComponent<Bomb>().setSpeed(velocity);
            }
        }
    }

    /// <summary>
    /// Runs every physics step while shootState is true, but fires at most once per shootDelay of
    /// game time, in any status except dead. That includes standby.
    /// </summary>
    public void shoot()
    {
        if (Time.time > (lastFiredTime + shootDelay)
            && ammo > 0 && status != AircraftModel.DEAD)
        {
            ammo--;
            GameControl.instance.setAmmoBar(ammo);

            lastFiredTime = Time.time;

            bulletAudioSource.pitch = Constants.playerPitch;
            // Volume is randomised within the configured range and scaled by the "sound volume"
            // setting.
            float sfxVolume = Random.Range(Constants.playerLowVolRange, Constants.playerHighVolRange) * PlayerPrefs.GetFloat("sound volume", 1f);
            bulletAudioSource.PlayOneShot(bulletSound, sfxVolume);

            GameObject bulletObj = ObjectPool.instance.GetPooledPlayerBullet();

            if(bulletObj != null)
            {
                bulletObj.SetActive(true);

                bulletObj.transform.position = gunBarrel.position;
                bulletObj.transform.rotation = transform.rotation;

                // The impulse follows the heading only, so the plane's own speed is not added to
                // the bullet.
                bulletObj.GetComponent<Rigidbody2D>().AddForce(shootVelocity.normalized * 20, ForceMode2D.Impulse);
            }
        }
    }

    private void flip()
    {
        Vector3 theScale = transform.localScale;
        theScale.y *= -1;
        transform.localScale = theScale;
    }

    /// <summary>
    /// Turns only while flying and not crashing. Input is scaled and then clamped to turnRate per
    /// call: acceleration 0.1 at sensitivity 16 gives 0.1 * 3.5 * 16 = 5.6, which is clamped to
    /// 3.5.
    /// </summary>
    public void playerAdjustAngle(float acceleration)
    {
        if(status == AircraftModel.FLYING &&
            !isCrashing)
        {
            float angleIncrease = acceleration * turnRate * controlSensitivity;

           if(angleIncrease > turnRate)
            {
                angleIncrease = turnRate;
            }

            if(angleIncrease < -turnRate)
            {
                angleIncrease = -turnRate;
            }

            angle += angleIncrease;
        }     
    }

    /// <summary>
    /// Checks the first getBases() pooled airstrips that are USA-owned. Heading left, the plane
    /// must be below y 4, 11 to 23 units right of the strip, with heading 175 to 200. Heading
    /// right, it must be 11 to 23 units left, with heading above 340 or below 5.
    /// </summary>
    public bool inLandingPosition()
    {
        List<GameObject> airstrips = ObjectPool.instance.getAirstrips();

        int numOfAirstrips = GameControl.instance.getBases();     

        for(int i = 0; i < numOfAirstrips; i++)
        {   
            if(airstrips[i].GetComponent<AirstripModel>().getStatus() == AirstripModel.USA)
            {
                if (Mathf.Repeat(angle, 360) > 90 &&
                    Mathf.Repeat(angle, 360) < 265)
                {
                    if(transform.position.y < 4)
                    {
                        if(transform.position.x > (airstrips[i].transform.position.x + 11) &&
                           transform.position.x < (airstrips[i].transform.position.x + 23))
                        {
                            if (Mathf.Repeat(angle, 360) > 175 &&
                                Mathf.Repeat(angle, 360) < 200)
                            {
                                return true;
                            }
                        }
                        
                    }
                }
                else
                {
                    if(transform.position.y < 4)
                    {
                        if (transform.position.x < (airstrips[i].transform.position.x - 11) &&
                            transform.position.x > (airstrips[i].transform.position.x - 23))
                        {
                            if (Mathf.Repeat(angle, 360) > 340 || Mathf.Repeat(angle, 360) < 5)
                            {
                                return true;
                            }                                
                        }
                    }                        
                }
            }           
        }    

        return false;
    }

    public void setShootState(bool value)
    {
        this.shootState = value;
    }

    public Transform getTransform()
    {
        return transform;
    }

    public Vector3 getVelocity()
    {
        return velocity;
    }

    public bool getCrashing()
    {
        return this.isCrashing;
    }

    public int getStatus()
    {
        return this.status;
    }

    public int getTakeoffDirection()
    {
        return this.takeoffDirection;
    }

    /// <summary>
    /// Sets status with no checks and no side effects, so wheels, sprites and stores are left as
    /// they are.
    /// </summary>
    public void setStatus(int value)
    {
        this.status = value;
    }

    //notify controller for UI update
    private void setDamageBar()
    {
        GameControl.instance.setDamageBar(damage);
    }

    /// <summary>
    /// Lives are capped at Constants.playerLives, and the HUD is refreshed even when the cap blocks
    /// the increase.
    /// </summary>
    public void addLife()
    {
        if (lives < Constants.playerLives)
        {
            lives++;
        }

        GameControl.instance.setPlayerLives(lives);
    }

    private void endOfGame()
    {
        GameControl.instance.showGameOverPanel("you have finally been defeated!", false);
    }

    /// <summary>
    /// Invoked 5 seconds after a non-final death. It restores sprites, animation, sound and full
    /// stores at once, and faces the takeoff direction set by the last landing.
    /// </summary>
    private void resetPlayer()
    {
        aliveSprite.SetActive(true);
        deadSprite.SetActive(false);

        speed = 0;
        isCrashing = false;
        velocity = new Vector3();
        status = AircraftModel.STANDBY;

        animator.SetBool("wheelsDown", true);

        damage = 0;

        animator.speed = 3;

        startEngineSound();

        setDamageBar();

        fuel = Constants.playerFuel;
        ammo = Constants.playerAmmo;
        bombs = Constants.playerBombs;

        GameControl.instance.setFuelBar(fuel);
        GameControl.instance.setAmmoBar(ammo);
        GameControl.instance.setBombBar(bombs);

        if (takeoffDirection == AircraftModel.RIGHT)
        {
            angle = 0;

            GameControl.instance.resetPlayer(AircraftModel.RIGHT);
        }
        else
        {
            angle = 180;

            GameControl.instance.resetPlayer(AircraftModel.LEFT);
        }
    }

    /// <summary>
    /// Parks the plane after a landing. Stores are not refilled here; the standby branch of
    /// FixedUpdate refills them step by step.
    /// </summary>
    private void landPlayer()
    {
        speed = 0;
        velocity = new Vector3();
        status = AircraftModel.STANDBY;

        if (takeoffDirection == AircraftModel.RIGHT)
        {
            angle = 0;

            GameControl.instance.resetPlayer(AircraftModel.RIGHT);
        }
        else
        {
            angle = 180;

            GameControl.instance.resetPlayer(AircraftModel.LEFT);
        }
    }

    public void startEngineSound()
    {
        // Volume is reapplied on every start, so a changed "sound volume" setting takes effect at
        // the next respawn.
        engineAudioSource.volume = Constants.playerEngineVolume * PlayerPrefs.GetFloat("sound volume", 1f);
        engineAudioSource.Play();
    }

    public void stopEngineSound()
    {
        engineAudioSource.Stop();
    }
}
