/*
 * Flies one allied fighter in a 2D side view. FixedUpdate runs a state machine on status (standby,
 * takeoff, flying, stalling, dead). While flying, fightStatus picks between loitering around an x
 * position, attacking the nearest enemy and breaking away when too close. Each tick the heading
 * angle changes first, then a thrust/drag/gravity model updates speed and moves the plane along
 * its nose. OnTriggerEnter2D handles damage and crashes; a ground hit schedules destroyObject,
 * whose deactivation makes OnDisable reset the state so the object can be used again.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendlyFighter : MonoBehaviour {
	/// <summary>
	/// The groups of constants overlap in value: ATTACK, FOLLOW, LEFT and P51 are all 1, so each is
	/// only meaningful when compared against the field it belongs to.
	/// </summary>
	public static int TAKEOFF = 1;
	public static int FLYING = 2;
    public static int STALLING = 3;
    public static int DEAD = 4;
	public static int ATTACK = 1; 
	public static int AVOID_AIRCRAFT = 2;
	public static int FOLLOW = 1;
	public static int LEFT = 1;
	public static int P51 = 1;

	private int type;
	private int status = TAKEOFF;
	private int fightStatus = LOITER;
	private int avoidDirection = RIGHT;
	private int missionState = PATROL;

	/// <summary>
	/// Used only by the stalling recovery; the loiter branch declares a local of the same name that
	/// hides this field.
	/// </summary>
	private float targetAngle;
	private float thrust;
	private float gravity;
	private float drag;
	private float cruiseSpeed;
	private float weight;
	/// <summary>
	/// Recomputed every tick from the heading; tryShoot uses only its direction, normalized, for
	/// the bullet impulse.
	/// </summary>
	private Vector3 shootVelocity;
	private bool flipped;
	private bool isCrashing;
	private bool enemyIsBomber;
	private float angle;
	private float avoidFactorGround;
	private float avoidFactorAircraft;
	private float speed;
	private float lastFiredTime;
	private float shootDelay;
	public GameObject aliveSprite;
	public GameObject deadSprite;
	/// <summary>
	/// STANDBY, LOITER, PATROL, RIGHT and HELLCAT have no initializer, so all five are 0, which
	/// keeps them apart from the 1-valued constants in their groups.
	/// </summary>
	public static int STANDBY;
	public static int LOITER;
	public static int PATROL;
	public static int RIGHT;
	public static int HELLCAT;	
	private int flightDirection = RIGHT;
	private int damage;
	private float loiterPosition;
	private float loiterDistance;
	private float loiterAltitude;
	private float loiterMaxClimbAngle;
	private float turnRate;
	private Animator animator;
	private GameObject smoke;
	public Transform gunBarrel;
	public AudioClip bulletSound;
	private AudioSource audioSource;
	
	void Awake()
	{
		audioSource = gameObject.GetComponent<AudioSource>();
		animator = gameObject.GetComponentInChildren<Animator>();
		animator.speed = 0.5f;
		thrust = 0.0005f;
        // Cruise speed and turn rate get a small random offset so fighters in the same group drift
        // apart instead of flying in lockstep.
        cruiseSpeed = 0.1f + UnityEngine.Random.Range(-0.01f, 0.01f);
		weight = 0.0007f;
		speed = 0;
		damage = 0;
		turnRate = 2.0f + UnityEngine.Random.Range(-0.1f,0.1f);
		flightDirection = RIGHT;
		// Starts in STANDBY: FixedUpdate still sets rotation, but speed is not integrated and
		// terrain or structure hits are ignored until setStatus changes it.
		status = STANDBY;
		missionState = PATROL;
        loiterMaxClimbAngle = 20;
        shootDelay = 0.2f;
        avoidFactorGround = 100f;
        avoidFactorAircraft = 3f;
        loiterPosition = 0.0f;
        loiterDistance = 100f;
        loiterAltitude = 12f;
	}

	/// <summary>
	/// Runs when destroyObject deactivates the object, returning mission, fight and damage state to
	/// spawn defaults; angle and flipped are left as they were.
	/// </summary>
	void OnDisable()
	{
		status = STANDBY;
		fightStatus = LOITER;
		missionState = PATROL;
		isCrashing = false;
		damage = 0;
		speed = 0;
		animator.speed = 0.5f;
	}
	
	/// <summary>
	/// Any value other than RIGHT is treated as left, giving a heading of 180 degrees, and the
	/// rotation is applied at once rather than on the next tick.
	/// </summary>
	public void setFlightDirection(int value)
	{
		flightDirection = value;
		if (flightDirection == RIGHT) {
            angle = 0;
		} else {
            angle = 180;
		}
        transform.eulerAngles = new Vector3(0, 0, angle);
	}

	public void setLoiterPosition(float value)
	{
		loiterPosition = value;
	}

	public void setLoiterDistance(float value)
	{
		loiterDistance = value;
	}

	public void setLoiterAltitude(float value)
	{
		loiterAltitude = value;
	}

	public void setStatus(int value)
	{
		status = value;
	}
	
	public void setMissionState(int value)
	{
		missionState = value;
	}

	/// <summary>
	/// Resets speed and damage as well as the performance figures; the P51 profile has more thrust,
	/// a higher cruise speed and a steeper loiter climb than the HELLCAT one.
	/// </summary>
	public void setType(int value) {
		type = value;
		if (type == HELLCAT) {
			thrust = 0.0005f;
            cruiseSpeed = 0.1f + UnityEngine.Random.Range(-0.01f, 0.01f);
			weight = 0.0007f;
			speed = 0;
			damage = 0;
			turnRate = 2.0f + UnityEngine.Random.Range(-0.1f,0.1f);
            loiterMaxClimbAngle = 17;
            shootDelay = 0.2f;
            avoidFactorGround = 100f;
            avoidFactorAircraft = 3f;
		}
		if (type == P51) {
			thrust = 0.0006f;
            cruiseSpeed = 0.11f + UnityEngine.Random.Range(-0.01f, 0.01f);
			weight = 0.0007f;
			speed = 0;
			damage = 0;
			turnRate = 2.0f + UnityEngine.Random.Range(-0.1f,0.1f);
            loiterMaxClimbAngle = 20;
            shootDelay = 0.2f;
            avoidFactorGround = 100f;
            avoidFactorAircraft = 3f;
		}
	}
	
	void OnTriggerEnter2D (Collider2D collision) {
		// Hits on tagged structures, vegetation and villages count only once airborne or flying,
		// not in standby or takeoff.
		if ((status != TAKEOFF) && (status != STANDBY))
        {
            if (collision.gameObject.tag.Contains("usa") || collision.gameObject.tag.Contains("jap") || collision.gameObject.tag == "Dead Object")
            {
                showExplosion(transform.position);
                if (!isCrashing)
                {
                    isCrashing = true;
                    startSmoke();
                }
                // A "Dead Object" hit damages this plane only; other tagged structures are also
                // destroyed, through GunBarrel when the tag names a barrel and through
                // AirstripStructures otherwise.
                if (collision.gameObject.tag != "Dead Object")
                {
                    if (collision.gameObject.tag.Contains("AAGunBarrel"))
                    {
                        collision.GetComponent<GunBarrel>().killObject();
                    }
                    else
                    {
                        collision.GetComponent<AirstripStructures>().killObject();
                    }
                }
            }
            if (collision.gameObject.tag == "Vegetation" || collision.gameObject.tag == "Village")
            {
                showExplosion(transform.position);
                if (!isCrashing)
                {
                    isCrashing = true;
                    startSmoke();
                }
                showExplosion(collision.gameObject.transform.position);
                collision.gameObject.SetActive(false);
            }
        }
		// Plane-to-plane contact only causes a crash when the player has enabled the mid-air
		// collisions preference.
		if (collision.gameObject.tag.Contains("Fighter") || collision.gameObject.tag.Contains("Bomber")) {
			if (GameControl.instance.getBoolPref("mid air collisions", false)) {
				if ((status != STANDBY) && (status != TAKEOFF)) {
					showExplosion(transform.position);
					if (!isCrashing) {
						isCrashing = true;
						startSmoke();
					}
				}
			}
		}
		if (collision.gameObject.tag.Contains("Bullet")) {
			if (collision.gameObject.tag != "Friendly Bullet") {
              damage++;   
			}
			// Friendly bullets add no damage but still go through this threshold check; the crash
			// starts once, guarded by isCrashing.
			if (damage >= Constants.damageList["friendlyFighter"] && !isCrashing)
			{
				showExplosion(transform.position);
				isCrashing = true;
				startSmoke();
			}
		}
        // Ground contact is the only path to DEAD, whatever the current status; killAircraft then
        // schedules deactivation five seconds later.
        if (collision.gameObject.tag == "Ground" && status != DEAD)
        {
            aliveSprite.SetActive(false);
            deadSprite.SetActive(true);
            status = DEAD;
            speed = 0;
            animator.speed = 0;
            killAircraft();
          }
	} 
	
	private void startSmoke() {
		smoke = ObjectPool.instance.GetPooledAircraftSmoke();
		if (smoke != null) {
			smoke.transform.parent = transform;
			smoke.transform.position = transform.position;
			smoke.SetActive(true);
		}
	}
	
	private void showExplosion(Vector3 position) {
		GameObject explosion = ObjectPool.instance.GetPooledSmallExplosion();
		if (explosion != null) {
			explosion.transform.position = position;
			explosion.SetActive(true);				
		}
	}
	
	private void killAircraft() {
		// Detaching the smoke and stopping only emission lets the trail linger after the wreck;
		// FixedUpdate releases it once no particles remain.
		if (smoke != null) {
			smoke.transform.parent = null;
			smoke.GetComponent<ParticleSystem>().Stop(true,ParticleSystemStopBehavior.StopEmitting);
		}
		showExplosion(transform.position);
		Invoke ("destroyObject", 5f);
	}
	
	void FixedUpdate()
	{
        // Drops the smoke reference after all of its particles have died so the pooled object can
        // be handed out again.
        if (smoke != null && smoke.GetComponent<ParticleSystem>().IsAlive(true) == false)
        {
            smoke.SetActive(false);
            smoke = null;
        }
		// In follow mode the loiter centre tracks the player's x every tick, so the patrol band
		// moves with the player.
		if (missionState == FOLLOW) {
			setLoiterPosition(GameControl.instance.getPlayerTransform().position.x);
		}
		if (status == TAKEOFF) {
			if (!isCrashing) {
                // Once above 70% of cruise speed the nose rotates up 0.7 degrees per tick in the
                // travel direction; the plane counts as flying after climbing past y = 3.
                if (speed > cruiseSpeed * 0.7)
                {
					if (flightDirection == RIGHT) {
		                angle += 0.7f;
					}
					if (flightDirection == LEFT) {
		                angle -= 0.7f;
					}
                }
                if (transform.position.y > 3f)
                {
					status = FLYING;
					animator.SetBool("wheelsDown", false);
                }
			} else
			{
				// A crashing plane's nose is pushed toward roughly 265 degrees (straight down):
				// headings between 90 and 265 rotate one way and all others the other way, 0.4
				// degrees per tick.
				if (Mathf.Repeat(angle,360) > 90 && Mathf.Repeat(angle,360) < 265) 
				{
					angle += 0.4f;
				}else
				{
					angle -= 0.4f;
				}

			}
		}
        if (status == FLYING)
        {
                if (isCrashing)
                {
				if (Mathf.Repeat(angle,360) > 90 && Mathf.Repeat(angle,360) < 265) 
				{
					angle += 0.4f;
				}else
				{
					angle -= 0.4f;
				}
                }
            // Below 30% of cruise speed the heading is mirrored across the horizontal into a dive,
            // e.g. 120 becomes 240 and 60 becomes -60. STALLING then steers toward that target.
            if (speed < cruiseSpeed * 0.3)
            {
                status = STALLING;
                if (Mathf.Repeat(angle,360) > 90)
                {
                    targetAngle = angle + 2f * (180f - Mathf.Repeat(angle, 360));
                }
                else if (Mathf.Repeat(angle, 360) <= 90)
                {
                    targetAngle = angle - 2f * (Mathf.Repeat(angle, 360));
                }
            }
			GameObject aircraft = getEnemyAircraft();
			float aircraftDistance = 10000;
			float aircraftAngle;
			float deltaAngle = 0;
            if (aircraft != null)
            {
                // deltaAngle is the enemy's bearing relative to the nose in [0, 360); values under
                // 180 mean the enemy lies counterclockwise of the current heading.
                aircraftDistance = ((Vector2)(aircraft.transform.position - transform.position)).magnitude;
				aircraftAngle = Mathf.Repeat(
					Mathf.Atan2(aircraft.transform.position.y - transform.position.y,aircraft.transform.position.x - transform.position.x) * 180f / Mathf.PI
					,360f);
				deltaAngle = Mathf.Repeat(aircraftAngle - Mathf.Repeat(angle,360f),360f);
            }
			// Between avoidFactorAircraft and 20 units an enemy is attacked. At 3 units or less
			// fightStatus is left unchanged, so an ATTACK in progress becomes AVOID_AIRCRAFT
			// below; with no enemy the 10000 sentinel falls into the loiter branch.
			if ((aircraftDistance < 20f) && (aircraftDistance > avoidFactorAircraft)
                && (aircraft != null)) {
				fightStatus = ATTACK;
				if (aircraft == null) {
					fightStatus = LOITER;
				}
				// When escorting the player, bombers more than 10 units from the player's x are
				// not chased.
				if ((missionState == FOLLOW) && enemyIsBomber) {
					if (Mathf.Abs(GameControl.instance.getPlayerTransform().position.x - transform.position.x) > 10){
						fightStatus = LOITER;
					}
				}
			} else if (aircraftDistance > 20f) {
				fightStatus = LOITER;
			} 
            if (!isCrashing)
            {

		if (fightStatus == LOITER) {
			float targetAngle = 0;
			// The plane flies right until x reaches loiterPosition + loiterDistance, then left
			// until x falls to loiterPosition - loiterDistance. Inside this band it aims 0 or 180
			// degrees, tilted by loiterMaxClimbAngle when more than 0.1 from loiterAltitude. On
			// the tick it reverses, the local target stays 0.
			if (flightDirection == RIGHT) {
				if (transform.position.x < loiterPosition+loiterDistance) {
					if (transform.position.y < loiterAltitude - 0.1) {
						targetAngle =loiterMaxClimbAngle;
					} else if (transform.position.y > loiterAltitude + 0.1) {
						targetAngle = -loiterMaxClimbAngle;
					} else {
						targetAngle = 0;
					}
                
				} else {
					flightDirection = LEFT;
				}
			} else if (flightDirection == LEFT) {
				if (transform.position.x > loiterPosition-loiterDistance) {
					if (transform.position.y < loiterAltitude - 0.1) {
						targetAngle = 180-loiterMaxClimbAngle;
					} else if (transform.position.y > loiterAltitude + 0.1) {
						targetAngle = 180+loiterMaxClimbAngle;
					} else {
						targetAngle = 180;
					}
				} else {
					flightDirection = RIGHT;
				}
			}
				

			// angleDelta is how far the heading sits counterclockwise of the target. Within 3
			// degrees it snaps to the target; otherwise it turns the shorter way, e.g. heading 10
			// and target 0 gives 10, so the angle decreases.
			float angleDelta = Mathf.Repeat(Mathf.Repeat(angle,360f) - Mathf.Repeat(targetAngle,360f),360f);
			// The low-altitude band grows with speed: at speed 0.1, factor 100 and turn rate 2 it
			// is 3 + 5 = 8 units. Below it, the turn always raises the nose, decreasing the angle
			// when facing left and increasing it when facing right.
			float guardDistance = 3 + speed*avoidFactorGround*(1f/turnRate);
			
			if ((angleDelta < 3) || (angleDelta > 357)) {
					angle = targetAngle;
			} else if (angleDelta < 180 ) {
				if (transform.position.y < guardDistance) {
					if((Mathf.Repeat(angle,360f) < 270) && (Mathf.Repeat(angle,360f) > 90)) {
						angle -= turnRate;
					} else {
						angle += turnRate;
					}
				} else {
					angle -= turnRate;
				}
			} else {
				if (transform.position.y < guardDistance) {
					if((Mathf.Repeat(angle,360f) < 270) && (Mathf.Repeat(angle,360f) > 90)) {
						angle -= turnRate;
					} else {
						angle += turnRate;
					}
					
				} else {
					angle += turnRate;
				}

			}

		}

		if (fightStatus == AVOID_AIRCRAFT) {
			// The break turn follows the facing chosen on entry (left facing decreases the angle,
			// right facing increases it), so the plane pulls upward while still firing if aligned.
			if (avoidDirection == RIGHT) {
				angle += turnRate;
			} else {
				angle -= turnRate;
			}
			tryShoot(aircraftDistance,deltaAngle);
				
		}

		if (fightStatus == ATTACK) {
		if (aircraftDistance < avoidFactorAircraft) {
			fightStatus = AVOID_AIRCRAFT;
			if (Mathf.Repeat(angle,360f) > 90 && Mathf.Repeat(angle,360f) < 270) {
				avoidDirection = LEFT;
			} else {
				avoidDirection = RIGHT;
			}
		} else {
			float guardDistance = 3.0f;
				// The ground margin scales with how steep the heading is: at heading -45, speed
				// 0.1 and turn rate 2 it is 3 + 0.707 × 5 ≈ 6.5 units.
				float guardDiff = guardDistance + Mathf.Abs(Mathf.Sin(Mathf.Deg2Rad * angle)) * speed * avoidFactorGround*(1f/turnRate);
			// The plane turns toward the enemy's side of the nose unless below the margin, where
			// it climbs instead.
			if (deltaAngle < 180)
            {
				if (transform.position.y < guardDiff) {
					if((Mathf.Repeat(angle,360f) < 270) && (Mathf.Repeat(angle,360f) > 90))
                    {
						angle -= turnRate;
					} else {
						angle += turnRate;
					}
				}else
                {
					angle += turnRate;
				}
            }
            else if (transform.position.y < guardDiff)
            {
					if((Mathf.Repeat(angle,360f) < 270) && (Mathf.Repeat(angle,360f) > 90)) {
						angle -= turnRate;
					} else {
						angle += turnRate;
					}
			}else
			{
				angle -= turnRate;
			}
			tryShoot(aircraftDistance,deltaAngle);
		}
	}


            }

        }




        if (status == STALLING)
        {
            // Steps 5 degrees per tick toward the mirrored dive angle, stopping within 6 degrees;
            // recovery to FLYING comes once speed exceeds 60% of cruise.
            if (angle < targetAngle - 6f)
            {
                angle += 5f;
            }
            else if (angle > targetAngle + 6f)
            {
                angle -= 5f;
            }
            if (speed > cruiseSpeed * 0.6)
            {
                status = FLYING;
            }
        }



        
		if (status != DEAD) {
			transform.eulerAngles = new Vector3(0,0,angle);
			float cosAngle = Mathf.Cos(angle * Mathf.Deg2Rad);
			float sinAngle = Mathf.Sin(angle * Mathf.Deg2Rad);
			Vector3 forward = new Vector3(cosAngle,sinAngle,0);
			shootVelocity = forward * cruiseSpeed;
	        if (status != STANDBY) {
				// Drag equals thrust exactly at cruiseSpeed, giving a level-flight equilibrium.
				// The climb component of weight slows the plane: at cruise 0.1, thrust 0.0005 and
				// weight 0.0007, a vertical climb loses 0.0002 per tick even before drag.
				drag = speed / (cruiseSpeed / thrust);
				gravity = weight*Mathf.Sin(angle * Mathf.Deg2Rad);
				speed += thrust-drag-gravity;
				// Translate uses local space, so the step follows the nose direction set just
				// above.
				transform.Translate(new Vector3(speed,0,0));
	        }
		}
		// The sprite is mirrored on y while heading leftward so it never shows upside down.
		// flipped prevents re-flipping, and headings of exactly 90 or 270 change nothing.
		if (Mathf.Repeat(angle, 360) > 90 && Mathf.Repeat(angle, 360) < 270 && flipped == false)
        {
            flip();
            flipped = true;
        }
        else if (Mathf.Repeat(angle, 360) < 90 || Mathf.Repeat(angle, 360) > 270)
        {
            if (flipped == true)
            {
                flip();
                flipped = false;
            }
        }
	}

    private void tryShoot(float enemyDistance, float angleDelta)
    {
        // Fires only within 10 units and with the enemy within 10 degrees of the nose, at most
        // once per shootDelay seconds; the sound plays even when no pooled bullet is free.
        if ((enemyDistance < 10.0f))
        {
			if ((angleDelta < 10.0f) || (angleDelta > 350.0f)) {
            	if (Time.time > lastFiredTime + shootDelay)
            	{
                	lastFiredTime = Time.time;
					audioSource.pitch = Constants.fighterPitch;
					float volume = UnityEngine.Random.Range(Constants.fighterLowVolRange,Constants.fighterHighVolRange)* UnityEngine.PlayerPrefs.GetFloat("sound volume", 1.0f);
					audioSource.PlayOneShot(bulletSound,volume);
					GameObject pooledObject = ObjectPool.instance.GetPooledFriendlyBullet();
					if (pooledObject != null) {
						pooledObject.SetActive(true);
						pooledObject.transform.position = gunBarrel.position;
						pooledObject.transform.rotation = transform.rotation;
						pooledObject.GetComponent<Rigidbody2D>().AddForce(shootVelocity.normalized * 20,ForceMode2D.Impulse);
					}
            	}
			}
        }
    }

	/// <summary>
	/// Returns the nearest live, non-crashing enemy within 20 units, or null.
	/// </summary>
	private GameObject getEnemyAircraft() {
		GameObject target = null;
		List<GameObject> squad = null;
		GameObject bomberTarget = null;
		List<GameObject> bomberSquad = null;
		int a;
		float fighterDistance, bomberDistance;
		// One smallest distance is shared by both searches, so a bomber replaces the fighter
		// choice only if strictly closer; on an exact tie the fighter is kept.
		float smallestDistance = 20f;
        enemyIsBomber = false;
		for (a=0;a<3;a++) {
			if (a == 0) {
				squad = ObjectPool.instance.getFighters1();
			} else if (a == 1) {
				squad = ObjectPool.instance.getFighters2();
			} else if (a == 2) {
				squad = ObjectPool.instance.getFighters3();
			}
			for (int n=0;n<squad.Count;n++) {
                if (squad[n].activeSelf && squad[n].GetComponent<EnemyModel>().getStatus() != EnemyModel.DEAD
                    && (!squad[n].GetComponent<EnemyModel>().getCrashing()))
                {
                    fighterDistance = ((Vector2)(squad[n].transform.position - transform.position)).magnitude;
					if (fighterDistance < 20f) {
						if (fighterDistance < smallestDistance) {
							smallestDistance = fighterDistance;
							target = squad[n];
						}
					}
				}
			}
		}
		for (int n=0;n<2;n++) {
			if (n == 0) {
				bomberSquad = ObjectPool.instance.getEnemyBombers1();
			} else if (n == 1) {
				bomberSquad = ObjectPool.instance.getEnemyBombers2();
			}
			for (int j=0;j<bomberSquad.Count;j++) {
                if (bomberSquad[j].activeSelf && bomberSquad[j].GetComponent<EnemyBomber>().getStatus() != EnemyBomber.DEAD
                    && (!bomberSquad[j].GetComponent<EnemyBomber>().getCrashing()))
                {
                    bomberDistance = ((Vector2)(bomberSquad[j].transform.position - transform.position)).magnitude;
					if (bomberDistance < 20f) {
						if (bomberDistance < smallestDistance) {
							smallestDistance = bomberDistance;
							bomberTarget = bomberSquad[j];
                            enemyIsBomber = true;
						}
					}
				}
			}
		}


        if (enemyIsBomber)
        {
            return bomberTarget;
        }
        return target;


	}

	private void flip()
     {
         //this code is for a 2D sprite works with sprites and sprite sheets....
         Vector3 theScale = transform.localScale;
         theScale.y *= -1;
         transform.localScale = theScale;
     }

	private void destroyObject()
	{
        // Restores the intact sprite before deactivating so the object looks undamaged when it is
        // next activated.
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
