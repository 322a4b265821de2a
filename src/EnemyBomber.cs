/*
 * Simulates one enemy bomber in 2D as a status state machine (standby, takeoff, flying, stalling,
 * dead) that FixedUpdate advances each physics step, moving the aircraft along its heading angle
 * with a thrust, drag and gravity speed model. A spawner configures it through setType,
 * setFlightDirection, the loiter setters and setStatus, and OnDisable resets its runtime state
 * when the object is deactivated. While flying and undamaged it patrols back and forth at a set
 * altitude, fires at nearby friendly fighters and the player through angle-sectored gun barrels,
 * and drops bombs near USA-held airstrips. Trigger hits add damage or start a crash, and ground
 * contact shows the wreck sprite and deactivates the object five seconds later.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EnemyBomber : MonoBehaviour {

    /// <summary>
    /// Codes are plain ints compared only within their own field: BOMBER1, STANDBY, LOITER and
    /// RIGHT all default to 0, and BOMBER2, TAKEOFF and LEFT all equal 1.
    /// </summary>
    public static int BOMBER1;
    public static int BOMBER2 = 1;
    public static int STANDBY;
    public static int TAKEOFF = 1;
    public static int FLYING = 2;
    public static int STALLING = 3;
    public static int LOITER;
    public static int DEAD = 4;
    public static int LEFT = 1;
    public static int RIGHT;
    private int type;
    private int status = STANDBY;
	private int fightStatus = LOITER;
    private int flightDirection = RIGHT;
    private int damage;
    private int maxDamage;
	private float loiterPosition;
    private float loiterDistance;
	private float loiterAltitude;
    private float loiterMaxClimbAngle;
	private float turnRate;
    private float targetAngle;
    private float thrust;
    private float gravity;
    private float drag;
    private float cruiseSpeed;
    private float weight;
    /// <summary>
    /// Heading times speed, refreshed each moving step and handed to dropped bombs so they start
    /// with the bomber's motion.
    /// </summary>
    Vector3 velocity;
    /// <summary>
    /// Records whether localScale.y is currently negated, so the sprite is flipped exactly once on
    /// entering the leftward half (90 to 270 degrees) and once on leaving it.
    /// </summary>
    private bool flipped;
	private bool isCrashing;
    private float angle;
    private float speed;
    private float avoidFactorGround;
    /// <summary>
    /// Shared by shoot and dropBomb, so a gun shot and a bomb drop each hold the other back for
    /// shootDelay seconds.
    /// </summary>
    private float lastFiredTime;
    private float shootDelay;
    public GameObject aliveSprite;
    public GameObject deadSprite;
    private Animator animator;
    private GameObject smoke;
    public Transform gunBarrel1;
    public Transform gunBarrel2;
    public Transform gunBarrel3;
    public Transform gunBarrel4;
    public AudioClip bulletSound;
    AudioSource audioSource;

    /// <summary>
    /// Defaults that setType mostly overwrites; the Animator is looked up on this object or its
    /// children.
    /// </summary>
    void Awake() {
        audioSource = GetComponent<AudioSource>();
        animator = GetComponentInChildren<Animator>();
        animator.speed = 3f;
        thrust = 5e-4f;
        cruiseSpeed = 0.08f;
        weight = 1.7e-3f;
        speed = 0;
        damage = 0;
        turnRate = 1f;
        flightDirection = RIGHT;
        status = STANDBY;
        loiterMaxClimbAngle = 20;
        shootDelay = 0.2f;
        avoidFactorGround = 200;
        loiterPosition = 0;
        loiterDistance = 50f;
		loiterAltitude = 4f;
    }

    /// <summary>
    /// Resets damage, crash and status so a reactivated bomber starts parked; angle,
    /// flightDirection and flipped carry over until setFlightDirection and the next FixedUpdate set
    /// them again.
    /// </summary>
    void OnDisable() {
        status = STANDBY;
		fightStatus = LOITER;
        isCrashing = false;
        damage = 0;
        speed = 0;
        animator.speed = 3f;
    }
    
    /// <summary>
    /// RIGHT gives a heading of 0 degrees and any other value 180, and the rotation is applied at
    /// once so the aircraft faces the right way before its first step.
    /// </summary>
    public void setFlightDirection(int value) {
        flightDirection = value;
        if (flightDirection == RIGHT) {
            angle = 0f;
        } else {
            angle = 180;
        }
        transform.eulerAngles = new Vector3(0, 0, angle);
    }
    
	public void setLoiterPosition(float value) {
        loiterPosition = value;
    }
    
    public void setLoiterDistance(float value) {
        loiterDistance = value;
    }
	
	public void setLoiterAltitude(float value) {
        loiterAltitude = value;
    }
    
    /// <summary>
    /// While status is STANDBY the aircraft is drawn but its speed is never integrated; TAKEOFF
    /// starts the speed model.
    /// </summary>
    public void setStatus(int value) {
        status = value;
    }
    
    /// <summary>
    /// Cruise speed varies by plus or minus 0.01 and turn rate by plus or minus 0.1 on each call,
    /// so bombers of one type fly slightly differently. A type code matching neither branch keeps
    /// the Awake defaults.
    /// </summary>
    public void setType(int value) {
        type = value;
        if (type == BOMBER1) {
            thrust = 0.8f/1000f;
            cruiseSpeed = 0.09f + UnityEngine.Random.Range(-0.01f, 0.01f);
            weight = 1.7e-3f;
            speed = 0;
            damage = 0;
            turnRate = 1.8f + UnityEngine.Random.Range(-0.1f, 0.1f);
            loiterMaxClimbAngle = 13;
            shootDelay = 0.2f;
            avoidFactorGround = 200;
        }
        if (type == BOMBER2) {
            thrust = 1.0f/1000f;
            cruiseSpeed = 0.09f + UnityEngine.Random.Range(-0.01f, 0.01f);
            weight = 2.5e-3f;
            speed = 0;
            damage = 0;
            turnRate = 2f + UnityEngine.Random.Range(-0.1f, 0.1f);
            loiterMaxClimbAngle = 11;
            shootDelay = 0.2f;
            avoidFactorGround = 200;
        }
        // The base damage is scaled by difficulty and truncated; for example, a base of 40 at
        // factor 1.5 gives 60, which is 15 player hits at 4 each. Until this runs maxDamage stays
        // 0, so any bullet hit would bring the bomber down.
        maxDamage = (int)(Constants.damageList["enemyBomber"] * GameControl.instance.getDifficultyFactor());
    }

    void OnTriggerEnter2D(Collider2D collision) {
        // Ground structures and vegetation only count once the bomber is airborne, so touching
        // them while parked or taking off does nothing.
        if (status != TAKEOFF && status != STANDBY) {
            if (collision.gameObject.tag.Contains("usa") || collision.gameObject.tag.Contains("jap") || collision.gameObject.tag == "Dead Object") {
                showExplosion(transform.position);
                if (!isCrashing) {
                    isCrashing = true;
                    startSmoke();
                }
                if (collision.gameObject.tag != "Dead Object") {
                    // Tagged objects with "AAGunBarrel" in the tag are destroyed through
                    // GunBarrel; all other "usa" or "jap" tagged objects are destroyed through
                    // AirstripStructures.
                    if (collision.gameObject.tag.Contains("AAGunBarrel")) {
                        collision.GetComponent<GunBarrel>().killObject();
                    } else {
                        collision.GetComponent<AirstripStructures>().killObject();
                    }
                }
            }
            if (collision.gameObject.tag == "Vegetation" || collision.gameObject.tag == "Village") {
                showExplosion(transform.position);
                if (!isCrashing) {
                    isCrashing = true;
                    startSmoke();
                }
                showExplosion(collision.gameObject.transform.position);
                collision.gameObject.SetActive(false);
            }
        }
        // Mid-air collisions with other aircraft only start a crash when the "mid air collisions"
        // preference is on; it defaults to off.
        if (collision.gameObject.tag.Contains("Fighter") || collision.gameObject.tag.Contains("Bomber")) {
            if (GameControl.instance.getBoolPref("mid air collisions", false)) {
                showExplosion(transform.position);
                if (!isCrashing) {
                    isCrashing = true;
                    startSmoke();
                }
            }
        }
        // A player bullet adds 4 damage and scores a hit, and a friendly bullet adds 1. The crash
        // starts only once, and kill score and the bomber kill count are granted only when a
        // player bullet lands the finishing hit.
        if (collision.gameObject.tag.Contains("Bullet")) {
            if (collision.gameObject.tag == "Player Bullet") {
                damage += 4;
                GameControl.instance.changeScore(Constants.scoreList["bulletHit"]);
            }
            if (collision.gameObject.tag == "Friendly Bullet") {
                damage += 1;
            }
            if (damage >= maxDamage && !isCrashing) {
                showExplosion(transform.position);
                isCrashing = true;
                startSmoke();
                if (collision.gameObject.tag == "Player Bullet") {
                    GameControl.instance.changeScore(Constants.scoreList["enemyBomber"]);
                    GameControl.instance.addBomberKill();
                }
            }
        }
        // The status check keeps a second ground contact from exploding and scheduling
        // deactivation again.
        if (collision.gameObject.tag == "Ground" && status != DEAD) {
            aliveSprite.SetActive(false);
            deadSprite.SetActive(true);
            status = DEAD;
            speed = 0;
            animator.speed = 0f;
            killAircraft();
        }
    }

    /// <summary>
    /// The smoke is parented so it trails the aircraft; if the pool returns null the crash simply
    /// has no smoke.
    /// </summary>
    private void startSmoke() {
        smoke = ObjectPool.instance.GetPooledAircraftSmoke();
        if (smoke != null) {
            smoke.transform.parent = transform;
            smoke.transform.position = transform.position;
            smoke.SetActive(true);
        }
    }

    private void showExplosion(Vector3 position) {
        GameObject exp = ObjectPool.instance.GetPooledSmallExplosion();
        if (exp != null) {
            exp.transform.position = position;
            exp.SetActive(true);
        }
    }

    private void killAircraft() {
        // Unparenting leaves the smoke at the wreck, and StopEmitting lets existing particles fade
        // instead of vanishing; FixedUpdate returns it to the pool once no particles are alive.
        if (smoke != null) {
            smoke.transform.parent = null;
            smoke.GetComponent<ParticleSystem>().Stop(true, ParticleSystemStopBehavior.StopEmitting);
        }
        showExplosion(transform.position);
        Invoke("destroyObject", 5f);
    }

    void FixedUpdate() {
        // Hands faded smoke back to the pool and clears the reference.
        if (smoke != null && smoke.GetComponent<ParticleSystem>().IsAlive(true) == false) {
            smoke.SetActive(false);
            smoke = null;
        }
        if (status == TAKEOFF) {
            if (!isCrashing) {
                // Past 80 percent of cruise speed the nose lifts 0.7 degrees per step,
                // counterclockwise when flying right and clockwise when flying left, and above y =
                // 3 the bomber counts as flying and raises its wheels.
                if (speed > cruiseSpeed * 0.8) {
                    if (flightDirection == RIGHT) {
                        angle += 0.7f;
                    } else if (flightDirection == LEFT) {
                        angle -= 0.7f;
                    }
                }
                if (transform.position.y > 3.0f) {
                    status = FLYING;
                    animator.SetBool("wheelsDown", false);
                }
            } else {
                // Crashing turns the nose toward straight down at 0.4 degrees per step: from 0 the
                // angle decreases toward 270, and from 180 it increases toward 265, then wavers
                // around 265.
                if (Mathf.Repeat(angle, 360) > 90f && Mathf.Repeat(angle, 360) < 265f) {
                    angle += 0.4f;
                } else {
                    angle -= 0.4f;
                }
            }
        }
        if (status == FLYING) {
            if (isCrashing) {
                if (Mathf.Repeat(angle, 360) > 90f && Mathf.Repeat(angle, 360) < 265f) {
                    angle += 0.4f;
                } else {
                    angle -= 0.4f;
                }
            }
            // Below 30 percent of cruise speed the bomber stalls, and the stall target mirrors the
            // heading across the horizontal. For example, a 60 degree climb targets -60 degrees,
            // and 120 targets 240.
            if (speed < cruiseSpeed * 0.3) {
                status = STALLING;
                if (Mathf.Repeat(angle, 360) > 90f) {
                    targetAngle = angle + 2f * (180 - Mathf.Repeat(angle, 360));
                } else if (Mathf.Repeat(angle, 360) <= 90f) {
                    targetAngle = angle - 2f * (Mathf.Repeat(angle, 360));
                }
            }
            // Runs every step while healthy; shoot's cooldown and bomb's random chance keep the
            // rates down.
            if (!isCrashing && status != DEAD) {
                shootModel();
                bomb();
            }
            if (fightStatus == LOITER && !isCrashing) {
                // This local shadows the field of the same name, so loiter steering never disturbs
                // the stall target.
                float targetAngle = 0;
                if (flightDirection == RIGHT) {
                    // The patrol runs to loiterPosition plus or minus loiterDistance, capped at
                    // plus or minus islandWidth times groundWidth, then reverses. On the reversal
                    // step the target stays 0 until the next step. A band of plus or minus 0.1
                    // around loiterAltitude chooses climb, dive or level flight.
                    if (transform.position.x < loiterPosition + loiterDistance && transform.position.x < Constants.islandWidth * Constants.groundWidth) {
                        if (transform.position.y < loiterAltitude - 0.1) {
                            targetAngle = loiterMaxClimbAngle; //climb
                        } else if (transform.position.y > loiterAltitude + 0.1) {
                            targetAngle = -loiterMaxClimbAngle; //dive
                        } else {
                            targetAngle = 0; //level
                        }
                    } else {
                        flightDirection = LEFT;
                    }
                } else if (flightDirection == LEFT) {
                    if (transform.position.x > loiterPosition - loiterDistance && transform.position.x > -Constants.islandWidth * Constants.groundWidth) {
                        if (transform.position.y < loiterAltitude - 0.1) {
                            targetAngle = 180 - loiterMaxClimbAngle; //climb
                        } else if (transform.position.y > loiterAltitude + 0.1) {
                            targetAngle = 180 + loiterMaxClimbAngle; //dive
                        } else {
                            targetAngle = 180; //level
                        }
                    } else {
                        flightDirection = RIGHT;
                    }
                }
                // This is the current heading minus the target, taken into 0 to 360. Within 3
                // degrees either way the heading snaps to the target; below 180 the aircraft turns
                // clockwise (angle decreases). For example, heading 20 with target 0 gives 20, so
                // the angle decreases, while heading 350 with target 10 gives 340, so it
                // increases.
                float diffAngle = Mathf.Repeat(Mathf.Repeat(angle, 360) - Mathf.Repeat(targetAngle, 360), 360);
                // The safe height rises with speed and falls with turn rate; BOMBER1 at speed 0.09
                // with turn rate 1.8 gives 3 + 0.09 × 200 / 1.8 = 13.
                float minAltitude = 3 + speed * avoidFactorGround * (1/turnRate);
                if (diffAngle < 3 || diffAngle > 357) {
                    angle = targetAngle;
                } else if (diffAngle < 180) { //clockwise
                    // Below the safe height the turn direction is chosen to raise the nose instead
                    // of taking the shorter way: headings between 90 and 270 decrease and the rest
                    // increase. The same rule applies in both turn branches.
                    if (transform.position.y < minAltitude) {
                        if (Mathf.Repeat(angle, 360) < 270 && Mathf.Repeat(angle, 360) > 90) {
                            angle -= turnRate;
                        } else {
                            angle += turnRate;
                        }
                    } else {
                        angle -= turnRate;
                    }
                } else {
                    if (transform.position.y < minAltitude) {
                        if (Mathf.Repeat(angle, 360) < 270 && Mathf.Repeat(angle, 360) > 90) {
                            angle -= turnRate;
                        } else {
                            angle += turnRate;
                        }
                    } else {
                        angle += turnRate;
                    }
                }
            }
        }
        if (status == STALLING) {
            // Turns 5 degrees per step until within 6 degrees of the mirrored target, comparing
            // raw angles, and goes back to flying once speed passes 60 percent of cruise.
            if (angle < targetAngle - 6f) {
                angle += 5f;
            } else if (angle > targetAngle + 6f) {
                angle -= 5f;
            }
            if (speed > cruiseSpeed * 0.6) {
                status = FLYING;
            }
        }
        if (status != DEAD) {
            transform.eulerAngles = new Vector3(0, 0, angle);
            float cosAngle = Mathf.Cos(angle * Mathf.Deg2Rad);
            float sinAngle = Mathf.Sin(angle * Mathf.Deg2Rad);
            Vector3 heading = new Vector3(cosAngle, sinAngle, 0);
            if (status != STANDBY) {
                // Drag equals speed × thrust / cruiseSpeed, so level flight settles at
                // cruiseSpeed. Gravity is weight × sin(angle): for BOMBER1 climbing at 13 degrees
                // it is about 0.00038 against 0.0008 thrust, so speed settles near 0.52 × 0.09 ≈
                // 0.047.
                drag = speed / (cruiseSpeed / thrust);
                gravity = weight * Mathf.Sin(angle * Mathf.Deg2Rad);
				speed += (thrust - drag - gravity);
                velocity = heading * speed;
                // Moves along local x, which the rotation above lines up with the heading; the
                // flip only negates y, so it leaves this direction alone.
                transform.Translate(new Vector3(speed, 0, 0));
            }
        }
        // Headings of exactly 90 or 270 leave the flip state as it is.
        if (Mathf.Repeat(angle, 360) > 90f && Mathf.Repeat(angle, 360) < 270f && !flipped) {
            flip();
            flipped = true;
        } else if (Mathf.Repeat(angle, 360) < 90 || Mathf.Repeat(angle, 360) > 270) {
            if (flipped) {
                flip();
                flipped = false;
            }
        }
    }

    private void playBulletSound() {
        audioSource.pitch = Constants.bomberPitch;
        // Volume is a random value in the bomber range scaled by the player's sound volume, which
        // defaults to 1.
        float bulletSoundVolume = UnityEngine.Random.Range(Constants.BomberLowVolRange, Constants.BomberHighVolRange) * PlayerPrefs.GetFloat("sound volume", 1.0f);
        audioSource.PlayOneShot(bulletSound, bulletSoundVolume);
    }
    
    private void shoot(Transform gunBarrelTransform, float angleToAircraft, Vector2 vectorToAircraft) {
        // Because the cooldown is shared, when several barrels or targets qualify in one step only
        // the first call fires. The bullet is turned to face the target and pushed along the unit
        // direction with an impulse of 20.
        if (Time.time > lastFiredTime + shootDelay) {
            lastFiredTime = Time.time;
            playBulletSound();
            GameObject bullet = ObjectPool.instance.GetPooledEnemyBullet();
            if (bullet != null) {
                bullet.SetActive(true);
                bullet.transform.position = gunBarrelTransform.position;
                bullet.transform.eulerAngles = new Vector3(0, 0, angleToAircraft);
                bullet.GetComponent<Rigidbody2D>().AddForce(vectorToAircraft.normalized * 20f, ForceMode2D.Impulse);
            }
        }
    }

    private void bomb() {
        // Only the first getBases() airstrips are checked, and a USA-held one within 25 units
        // horizontally gives a 24 in 1000 chance per step (Range returns 976 to 999) of a drop
        // attempt.
        List<GameObject> airstrips = ObjectPool.instance.getAirstrips();
        float detectDistance = 25f;
        int baseCount = GameControl.instance.getBases();
        for (int i = 0; i < baseCount; i++) {
            if (airstrips[i].GetComponent<AirstripModel>().getStatus() == AirstripModel.USA) {
                if (Mathf.Abs(transform.position.x - airstrips[i].transform.position.x) < detectDistance) {
                    if (UnityEngine.Random.Range(0, 1000) > 975) {
                        dropBomb();
                    }
                }
            }
        }
    }

    private void dropBomb() {
        // This uses the same cooldown as the guns, so a recent shot blocks the drop and a drop
        // holds back the guns.
        if (Time.time > lastFiredTime + shootDelay) {
            if (!isCrashing && status != DEAD) {
                lastFiredTime = Time.time;
                GameObject bomb = ObjectPool.instance.GetPooledEnemyBomb();
                if (bomb != null) {
                    bomb.SetActive(true);
                    bomb.transform.position = transform.position;
                    bomb.transform.rotation = transform.rotation;
                    // The bomb starts with the bomber's current velocity and rotation.
                    bomb.GetComponent<Bomb>().setSpeed(velocity);
                }
            }
        }
    }
    
    /// <summary>
    /// Checks active, living, non-crashing fighters from both friendly lists, then the player, and
    /// aims at any within 10 units; targets earlier in this order get the first chance once the
    /// cooldown ends.
    /// </summary>
    private void shootModel() {
        List<GameObject> friendlyFightersTypeList = null;
        for (int j = 0; j < 2; j++) {
            if (j == 0) {
                friendlyFightersTypeList = ObjectPool.instance.getFriendlyFighters1();
            } else if (j == 1) {
                friendlyFightersTypeList = ObjectPool.instance.getFriendlyFighters2();
            }
            for (int i = 0; i < friendlyFightersTypeList.Count; i++) {
                if (friendlyFightersTypeList[i].activeSelf && friendlyFightersTypeList[i].GetComponent<FriendlyFighter>().getStatus() != FriendlyFighter.DEAD && !friendlyFightersTypeList[i].GetComponent<FriendlyFighter>().getCrashing()) {
                    Vector2 vectorToFriendlyAircraft = friendlyFightersTypeList[i].transform.position - transform.position;
                    if (vectorToFriendlyAircraft.magnitude < 10) {
                        chooseGunBarrel(vectorToFriendlyAircraft);
                    }
                }
            }
        }
        Vector2 vectorToAircraft = GameControl.instance.getPlayerTransform().position - transform.position;
        if (vectorToAircraft.magnitude < 10 && GameControl.instance.getPlayerStatus() != AircraftModel.DEAD && !GameControl.instance.getPlayerCrashing()) {
            chooseGunBarrel(vectorToAircraft);
        }
    }

    private void chooseGunBarrel(Vector2 vectorToAircraft) {
        // Atan2 in degrees, wrapped into 0 to 360, so 90 is straight up and 270 straight down.
        float angleToAircraft = Mathf.Repeat(Mathf.Atan2(vectorToAircraft.y, vectorToAircraft.x) * 180f/Mathf.PI, 360);
        // Each barrel covers a fixed angle sector that depends on type and flight direction.
        // Sectors can overlap, such as BOMBER2 flying right at 140 degrees matching both barrel 2
        // and barrel 4, or leave gaps where no barrel fires, such as exactly 0 for BOMBER1 flying
        // right.
        if (type == BOMBER1) {
            if (flightDirection == RIGHT) {
                if (angleToAircraft > 0 && angleToAircraft < 160f) {
                    shoot(gunBarrel1, angleToAircraft, vectorToAircraft);
                }
                if (angleToAircraft > 180 && angleToAircraft < 340f) {
                    shoot(gunBarrel2, angleToAircraft, vectorToAircraft);
                }
            } else if (flightDirection == LEFT) {
                if (angleToAircraft > 20f && angleToAircraft < 180f) {
                    shoot(gunBarrel1, angleToAircraft, vectorToAircraft);
                }
                // && binds tighter than ||, so this covers 200 to 360 or anything below 10.
                if (angleToAircraft > 200f && angleToAircraft < 360 || angleToAircraft < 10) {
                    shoot(gunBarrel2, angleToAircraft, vectorToAircraft);
                }
            }
        } else if (type == BOMBER2) {
            if (flightDirection == RIGHT) {
                if (angleToAircraft > 330 || angleToAircraft < 30f) {
                    shoot(gunBarrel1, angleToAircraft, vectorToAircraft);
                }
                if (angleToAircraft > 70f && angleToAircraft < 150) {
                    shoot(gunBarrel2, angleToAircraft, vectorToAircraft);
                }
                if (angleToAircraft > 200 && angleToAircraft < 275) {
                    shoot(gunBarrel3, angleToAircraft, vectorToAircraft);
                }
                if (angleToAircraft > 135 && angleToAircraft < 225f) {
                    shoot(gunBarrel4, angleToAircraft, vectorToAircraft);
                }
            } else if (flightDirection == LEFT) {
                if (angleToAircraft > 150f && angleToAircraft < 210f) {
                    shoot(gunBarrel1, angleToAircraft, vectorToAircraft);
                }
                if (angleToAircraft > 30 && angleToAircraft < 110f) {
                    shoot(gunBarrel2, angleToAircraft, vectorToAircraft);
                }
                if (angleToAircraft > 265 && angleToAircraft < 340) {
                    shoot(gunBarrel3, angleToAircraft, vectorToAircraft);
                }
                if (angleToAircraft > 315f || angleToAircraft < 45) {
                    shoot(gunBarrel4, angleToAircraft, vectorToAircraft);
                }
            }
        }
    }

    private void flip() {
        Vector3 localScale = transform.localScale;
        // Negating y mirrors the sprite vertically, so it stays upright while heading left.
        localScale.y *= -1;
        transform.localScale = localScale;
    }
    
    private void destroyObject() {
        // Restores the live sprite before deactivating so the object is ready for reuse;
        // deactivating also triggers OnDisable's reset.
        aliveSprite.SetActive(true);
        deadSprite.SetActive(false);
        gameObject.SetActive(false);
    }
	
	public int getStatus() {
        return status;
    }
    
    public bool getCrashing() {
        return isCrashing;
    }
}
