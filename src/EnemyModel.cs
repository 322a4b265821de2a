/*
 * Simulates one enemy fighter. A status value moves it from standby through takeoff and flight to
 * stalling or dead, and each FixedUpdate turns that status and the fight mode (loiter, attack,
 * avoid) into a heading angle, then integrates thrust, drag and gravity along that heading. A
 * spawner is expected to call setType, setFlightDirection, the loiter setters and setStatus on a
 * pooled object. OnTriggerEnter2D marks the aircraft as crashing on hits, and ground contact ends
 * flight and schedules deactivation after five seconds. Targets are the player or the nearest
 * friendly fighter or bomber found through ObjectPool, and bullets, smoke and explosions also come
 * from the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyModel : MonoBehaviour {
	
	/// <summary>
	/// Model identifiers accepted by setType; any other value keeps the coefficients set in Awake.
	/// </summary>
	public static int FIGHTER1 = 0;
	public static int FIGHTER2 = 1;
	public static int FIGHTER3 = 2;
	
	/// <summary>
	/// Flight state, holding one of the STANDBY to DEAD values below; Awake replaces this initial
	/// value with STANDBY.
	/// </summary>
	private int status = TAKEOFF;
	public static int STANDBY = 0;
	public static int TAKEOFF = 1;
	public static int FLYING = 2;
	public static int STALLING = 3;
	public static int DEAD = 4;
	
	/// <summary>
	/// Combat mode, recomputed in each FixedUpdate while FLYING from the distance to the chosen
	/// target.
	/// </summary>
	public int fightStatus = LOITER;
	public static int LOITER = 0;
	public static int ATTACK = 1;
	public static int AVOID_AIRCRAFT = 2;
	
	/// <summary>
	/// Current leg of the loiter pattern; it reverses when the aircraft passes either end of the
	/// loiter band.
	/// </summary>
	private int flightDirection = RIGHT;
	public static int RIGHT = 0;
	public static int LEFT = 1;
	
	/// <summary>
	/// Turn sense in AVOID_AIRCRAFT: RIGHT increases the angle and LEFT decreases it.
	/// </summary>
	private int avoidDirection = RIGHT;
	
	private int type;
	/// <summary>
	/// Heading in degrees that stall recovery turns toward; it is set when STALLING begins.
	/// </summary>
	private float targetAngle;
	
	// aircraft coefficients
	private float thrust;
	private float gravity;
	/// <summary>
	/// Recomputed each step as speed divided by cruiseSpeed/thrust, so drag equals thrust at
	/// cruiseSpeed and level flight settles there.
	/// </summary>
	private float drag;
	private float cruiseSpeed;
	private float weight;
	
	private int damage;
	private int maxDamage;
	/// <summary>
	/// Centre of the loiter band on x; the aircraft patrols between loiterPosition-loiterDistance
	/// and loiterPosition+loiterDistance at loiterAltitude.
	/// </summary>
	private float loiterPosition;
	private float loiterDistance;
	private float loiterAltitude;
	private float loiterMaxClimbAngle;
	private float turnRate;

	/// <summary>
	/// Heading scaled by cruiseSpeed and refreshed every step; only its direction is used for
	/// bullets.
	/// </summary>
	private Vector3 shootVelocity;
	
	/// <summary>
	/// True while the sprite is mirrored for headings between 90 and 270 degrees.
	/// </summary>
	private bool flipped;
	private bool isCrashing;
	
	private Animator animator;
	public GameObject aliveSprite;
	public GameObject deadSprite;
	private GameObject smoke;
	
	// variables for movement
	private float angle;
	/// <summary>
	/// Scales speed into the minimum height below which turns are forced upward; a larger value
	/// pulls up earlier.
	/// </summary>
	private float avoidFactorGround;
	/// <summary>
	/// Distance below which attacking stops and the aircraft breaks away.
	/// </summary>
	private float avoidFactorAircraft;
	private float speed;
	
	public Transform gunBarrel;
	
	/// <summary>
	/// Time.time of the last shot; tryShoot waits shootDelay seconds after it.
	/// </summary>
	private float lastFiredTime;
	private float shootDelay;
	
	public AudioClip bulletSound;
	private AudioSource audioSource;
	
	/// <summary>
	/// Default coefficients for a newly created object; setType replaces most of them per model.
	/// </summary>
	void Awake() {
		audioSource = GetComponent<AudioSource>();
		
		animator = GetComponentInChildren<Animator>();
		animator.speed = 3;
		
		thrust = 0.0005f;
		cruiseSpeed = 0.1f;
		weight = 0.0007f;
		speed = 0;
		
		damage = 0;
		
		turnRate = 2;
		
		flightDirection = RIGHT;
		
		status = STANDBY;
		
		loiterMaxClimbAngle = 20;
		
		shootDelay = 0.2f;
		
		avoidFactorGround = 100f;
		avoidFactorAircraft = 3f;
		
		loiterPosition = 0;
		loiterDistance = 50;
		loiterAltitude = 4;
	}
	
	// function called when this object is added back to the object pool
	void OnDisable() {
		// Resets state for reuse from the pool; the per-model coefficients stay until the next
		// setType.
		status = STANDBY;
		fightStatus = LOITER;
		
		isCrashing = false;
		
		damage = 0;
		
		speed = 0;
		animator.speed = 3;
	}
	
	/// <summary>
	/// Heading 0 points right and 180 points left; call this before the aircraft moves so its first
	/// angle matches the loiter direction.
	/// </summary>
	public void setFlightDirection(int value) {
		flightDirection = value;
		if (flightDirection == RIGHT)
			angle = 0;
		else
			angle = 180;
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
	
	public void setStatus(int value) {
		status = value;
	}
	
	// sets the model of the aircraft
	public void setType(int value) {
		type = value;
		
		// Each model adds a random spread of up to 0.01 on cruise speed and 0.1 on turn rate, so
		// aircraft of the same kind differ slightly.
		if (type == FIGHTER1) {
			thrust = 0.0004f;
			cruiseSpeed = 0.09f + UnityEngine.Random.Range(-0.01f, 0.01f);
			weight = 0.0006f;
			speed = 0;
			damage = 0;
			turnRate = 1.8f + UnityEngine.Random.Range(-0.1f, 0.1f);
			loiterMaxClimbAngle = 20;
			shootDelay = 0.2f;
			avoidFactorGround = 100f;
			avoidFactorAircraft = 3f;
		}
		
		if (type == FIGHTER2) {
			thrust = 0.0006f;
			cruiseSpeed = 0.12f + UnityEngine.Random.Range(-0.01f, 0.01f);
			weight = 0.0007f;
			speed = 0;
			damage = 0;
			turnRate = 2.0f + UnityEngine.Random.Range(-0.1f, 0.1f);
			loiterMaxClimbAngle = 17;
			shootDelay = 0.2f;
			avoidFactorGround = 100f;
			avoidFactorAircraft = 3f;
		}
		
		if (type == FIGHTER3) {
			thrust = 0.0003f;
			cruiseSpeed = 0.10f + UnityEngine.Random.Range(-0.01f, 0.01f);
			weight = 0.0006f;
			speed = 0;
			damage = 0;
			turnRate = 2.2f + UnityEngine.Random.Range(-0.1f, 0.1f);
			loiterMaxClimbAngle = 10;
			shootDelay = 0.2f;
			avoidFactorGround = 100f;
			avoidFactorAircraft = 3f;
		}
		
		// Hit points scale with difficulty and are truncated: for example, a base of 20 at factor
		// 1.5 gives 30. Player bullets add 4 damage and friendly bullets add 1.
		maxDamage = (int)(Constants.damageList["enemyFighter"] * GameControl.instance.getDifficultyFactor());
	}
	
	// handle collisions with structures, aircraft, bullets and the ground
	void OnTriggerEnter2D(Collider2D collision) {
		// Structures tagged usa or jap, or Dead Object, only count once the aircraft is airborne;
		// a hit sets it crashing and kills the structure, through GunBarrel for anti-aircraft
		// barrels and AirstripStructures otherwise.
		if (((status != TAKEOFF) && (status != STANDBY)) &&
			((collision.gameObject.tag.Contains("usa") || (collision.gameObject.tag.Contains("jap"))) ||
			(collision.gameObject.tag == "Dead Object"))) {
			showExplosion(transform.position);
			
			if (!isCrashing) {
				isCrashing = true;
				startSmoke();
			}
			
			if (collision.gameObject.tag != "Dead Object") {
				if (collision.gameObject.tag.Contains("AAGunBarrel")) {
					collision.GetComponent<GunBarrel>().killObject();
				} else {
					collision.GetComponent<AirstripStructures>().killObject();
				}
			}
		}
		
		// Vegetation and village objects explode and are deactivated, and the aircraft starts
		// crashing.
		if ((status != TAKEOFF) && (status != STANDBY) &&
			((collision.gameObject.tag == "Vegetation") || (collision.gameObject.tag == "Village"))) {
			showExplosion(transform.position);
			
			if (!isCrashing) {
				isCrashing = true;
				startSmoke();
			}
			
			showExplosion(collision.gameObject.transform.position);
			collision.gameObject.SetActive(false);
		}
		
		// Contact with other aircraft matters only when the mid air collisions preference is on,
		// and it applies in any status.
		if (collision.gameObject.tag.Contains("Fighter") || collision.gameObject.tag.Contains("Bomber")) {
			if (GameControl.instance.getBoolPref("mid air collisions", false) == true) {
				showExplosion(transform.position);
				
				if (!isCrashing) {
					isCrashing = true;
					startSmoke();
				}
			}
		}
		
		if (collision.gameObject.tag.Contains("Bullet")) {
			if (collision.gameObject.tag == "Player Bullet") {
				damage += 4;
				GameControl.instance.changeScore(Constants.scoreList["bulletHit"]);
			}
			
			if (collision.gameObject.tag == "Friendly Bullet") {
				damage += 1;
			}
			
			// crash when enough damage is taken
			if (damage >= maxDamage) {
				// The isCrashing check awards the kill score only once, for the bullet that first
				// reaches maxDamage; later player hits still add damage and hit score.
				if (!isCrashing) {
					showExplosion(transform.position);
					
					isCrashing = true;
					startSmoke();
					
					if (collision.gameObject.tag == "Player Bullet") {
						GameControl.instance.changeScore(Constants.scoreList["enemyFighter"]);
						GameControl.instance.addFighterKill();
					}
				}
			}
		}
		
		// explode if crashing into ground, deactivate sprite
		if ((collision.gameObject.tag == "Ground") && (status != DEAD)) {
			// Ground contact swaps in the wreck sprite and freezes motion and animation; the DEAD
			// check keeps this from running twice.
			aliveSprite.SetActive(false);
			deadSprite.SetActive(true);
			
			status = DEAD;
			speed = 0;
			animator.speed = 0;
			
			killAircraft();
		}
	}
	
	/// <summary>
	/// Smoke is parented to the aircraft so it trails it; a null from the pool skips the smoke.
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
		GameObject explosion = ObjectPool.instance.GetPooledSmallExplosion();
		if (explosion != null) {
			explosion.transform.position = position;
			explosion.SetActive(true);
		}
	}
	
	/// <summary>
	/// Detaches the smoke so it stays where the aircraft died and lets its particles fade;
	/// FixedUpdate releases it later, and destroyObject runs after five seconds.
	/// </summary>
	private void killAircraft() {
		if (smoke != null) {
			smoke.transform.parent = null;
			smoke.GetComponent<ParticleSystem>().Stop(true, ParticleSystemStopBehavior.StopEmitting);
		}
		
		showExplosion (transform.position);
		Invoke ("destroyObject", 5);
	}
	
	void FixedUpdate() {
		// Returns the smoke to the pool once all its particles, including child systems, have died
		// out.
		if ((smoke != null) && (smoke.GetComponent<ParticleSystem>().IsAlive(true) == false)) {
			smoke.SetActive(false);
			smoke = null;
		}
		
		if (status == TAKEOFF) {
			if (!isCrashing)
			{
				// Past 70% of cruise speed the nose rises by 0.7 degrees per step during the
				// takeoff roll.
				if (speed > cruiseSpeed*0.7)
				{
					if (flightDirection == RIGHT)
						angle += 0.7f;
			
					if (flightDirection == LEFT)
						angle -= 0.7f;
				}
			
				// Climbing above y = 3 ends takeoff and raises the wheels.
				if (transform.position.y > 3) {
					status = FLYING;
					animator.SetBool("wheelsDown", false);
				}
			} else {
				// A crashing aircraft turns its nose toward straight down: headings between 90 and
				// 265 degrees increase the angle and others decrease it.
				if ((Mathf.Repeat(angle, 360) > 90) && (Mathf.Repeat(angle, 360) < 265))
					angle += 0.4f;
				else
					angle -= 0.4f;
			}
		}
		
		// aircraft is in flight, monitor for stall
		if (status == FLYING) {
			
			if (isCrashing) {
				if ((Mathf.Repeat(angle, 360) > 90) && (Mathf.Repeat(angle, 360) < 265))
					angle += 0.4f;
				else
					angle -= 0.4f;
			}
			
			// Below 30% of cruise speed the aircraft stalls, and targetAngle mirrors the heading
			// across the vertical. For example, a 60 degree climb gives 60-120 = -60 and a 120
			// degree climb gives 120+120 = 240, both diving on the same side.
			if (speed < cruiseSpeed*0.3) {
				status = STALLING;
				if (Mathf.Repeat(angle, 360) > 90) {
					targetAngle = angle + 2*(180-Mathf.Repeat(angle, 360));
				} else  if (Mathf.Repeat(angle, 360) <= 90) {
					targetAngle = angle - 2*Mathf.Repeat(angle, 360);
				}
			}
			
			// friendlies act as aircraft for the enemy fighters
			GameObject closestAircraft = getFriendlyFighter();
			
			// The target defaults to the player and is replaced by the closest friendly only when
			// that friendly is nearer.
			Vector2 relativePosition = (GameControl.instance.getPlayerTransform().position-transform.position);
			float distance = relativePosition.magnitude;
			
			float aircraftAltitude = GameControl.instance.getPlayerTransform().position.y;
			float aircraftPosition = GameControl.instance.getPlayerTransform().position.x;
			
			// check for friendlies with shorter distance
			if (closestAircraft != null) {
				Vector2 friendlyRelativePosition = (closestAircraft.transform.position-transform.position);
				float friendlyDistance = friendlyRelativePosition.magnitude;
			
				if (friendlyDistance < distance) {
					distance = friendlyDistance;
					aircraftAltitude = closestAircraft.transform.position.y;
					aircraftPosition = closestAircraft.transform.position.x;
				}
			}
			
			// angle towards the target relative to the current heading
			float angleDelta = Mathf.Repeat(Mathf.Atan2(aircraftAltitude-transform.position.y, aircraftPosition-transform.position.x)*180/Mathf.PI, 360);
			// Bearing to the target minus the heading, wrapped to 0..360. For example, bearing 30
			// with heading 350 gives 40. Values near 0 or 360 mean the nose is on target, and
			// below 180 means the target lies counterclockwise.
			angleDelta = Mathf.Repeat(angleDelta-Mathf.Repeat(angle, 360), 360);
			
			// play attack mode if aircraft is close, the player ain't dead, or crashing
			if ((distance < 30) && (distance > avoidFactorAircraft)) {
				// The aircraft attacks between avoidFactorAircraft and 30 units, and falls back to
				// loiter only when no friendly is in range and the player is dead or crashing. At
				// exactly 30 units, or closer than avoidFactorAircraft, the previous mode is kept.
				fightStatus = ATTACK;
				
				// set loiter mode if aircraft out of range or dead or crashing
				if (closestAircraft == null) {
					if ((GameControl.instance.getPlayerStatus() == AircraftModel.DEAD) ||
						(GameControl.instance.getPlayerCrashing() == true)) {
						fightStatus = LOITER;
					}
				}
			} else if (distance > 30) {
				fightStatus = LOITER;
			}
			
			// Loiter flies back and forth along the band, holding level flight within 0.1 of
			// loiterAltitude and otherwise climbing or diving at loiterMaxClimbAngle; at a band
			// end only the direction flips, and the target angle stays 0 for that step.
			if ((fightStatus == LOITER) && (!isCrashing)) {
				
				float loiterTargetAngle = 0;
				if (flightDirection == RIGHT) {
					// horizontal positioning, turn around at far end
					if (transform.position.x < (loiterPosition+loiterDistance)) {
						// climbing or descending, push towards correct altitude
						if (transform.position.y < (loiterAltitude-0.1)) {
							loiterTargetAngle = loiterMaxClimbAngle;
						} else if (transform.position.y > (loiterAltitude+0.1)) {
							loiterTargetAngle = -loiterMaxClimbAngle;
						} else {
							loiterTargetAngle = 0;
						}
					} else {
						flightDirection = LEFT;
					}
				} else if (flightDirection == LEFT) {
					// horizontal positioning, turn around at far end
					if (transform.position.x > (loiterPosition-loiterDistance)) {
						// climbing or descending, push towards correct altitude
						if (transform.position.y < (loiterAltitude-0.1)) {
							loiterTargetAngle = 180-loiterMaxClimbAngle;
						} else if (transform.position.y > (loiterAltitude+0.1)) {
							loiterTargetAngle = 180+loiterMaxClimbAngle;
						} else {
							loiterTargetAngle = 180;
						}
					} else {
						flightDirection = RIGHT;
					}
				}
				
				// calculate the angle difference to the loiter target
				float targetAngleDelta = Mathf.Repeat(Mathf.Repeat(angle, 360)-Mathf.Repeat(loiterTargetAngle, 360), 360);
				// equation for wide avoid band, increases with distance to the ground for higher angular speed
				float avoidHeight = 3+speed*avoidFactorGround*(1/turnRate);
				
				// Within 3 degrees the heading snaps to the target; otherwise it turns the shorter
				// way, except below avoidHeight, where it turns whichever way raises the nose. For
				// example, speed 0.1, factor 100 and turnRate 2 give an avoidHeight of
				// 3+0.1*100*0.5 = 8.
				if ((targetAngleDelta < 3) || (targetAngleDelta > 357)) {
					angle = loiterTargetAngle;
				} else if (targetAngleDelta < 180) {	
					if (transform.position.y < avoidHeight) {
						if ((Mathf.Repeat (angle, 360) < 270) && (Mathf.Repeat (angle, 360) > 90)) {
							angle -= turnRate;
						} else {
							angle += turnRate;
						}
					} else {
						angle -= turnRate;
					}
				} else {
					if (transform.position.y < avoidHeight) {
						if ((Mathf.Repeat (angle, 360) < 270) && (Mathf.Repeat (angle, 360) > 90)) {
							angle -= turnRate;
						} else {
							angle += turnRate;
						}
					} else {
						angle += turnRate;
					}
				}
			}
			
			// avoid aircraft, turn towards arbitrary direction
			if ((fightStatus == AVOID_AIRCRAFT) && (!isCrashing)) {
				// Breaking away keeps turning one way at turnRate and may still fire if the target
				// crosses the nose; the mode ends only when a later distance check selects ATTACK
				// or LOITER.
				if (avoidDirection == RIGHT) {
					angle += turnRate;
				} else {
					angle -= turnRate;
				}
				
				tryShoot(distance, angleDelta);
			}
			
			// attack aircraft: turn away to avoid crashing when friendly aircraft, turn 
			// towards target and try to shoot
			if ((fightStatus == ATTACK) && (!isCrashing)) {
				// fly away if the aircraft is too close
				if (distance < avoidFactorAircraft) {
					// The break direction follows the current side: left-pointing headings turn
					// clockwise and right-pointing ones turn counterclockwise.
					fightStatus = AVOID_AIRCRAFT;
				
					if ((Mathf.Repeat(angle, 360) > 90) && (Mathf.Repeat(angle, 360) < 270)) {
						avoidDirection = LEFT;
					} else {
						avoidDirection = RIGHT;
					}
				} else {
					// push up if pulling to a target towards the ground
					float avoidHeight;
					
					// The pull-up floor is 1 unit while the player flies and 4 otherwise, plus a
					// term that grows with speed and steepness. For example, 45 degrees, speed
					// 0.1, factor 100 and turnRate 2 add about 0.707*0.1*100*0.5 = 3.5.
					if (GameControl.instance.getPlayerStatus() == AircraftModel.FLYING) {
						avoidHeight = 1 + Mathf.Abs(Mathf.Sin(Mathf.Deg2Rad*angle))*speed*avoidFactorGround*(1/turnRate);
					} else {
						avoidHeight = 4 + Mathf.Abs(Mathf.Sin(Mathf.Deg2Rad*angle))*speed*avoidFactorGround*(1/turnRate);
					}
					
					// Turns toward the target (counterclockwise when angleDelta is below 180), but
					// below avoidHeight it raises the nose instead.
					if (angleDelta < 180) {	
						if (transform.position.y < avoidHeight) {
							if ((Mathf.Repeat(angle, 360) < 270) && (Mathf.Repeat(angle, 360) > 90)) {
								angle -= turnRate;
							} else {
								angle += turnRate;
							}
						} else {
							angle += turnRate;
						}
					} else {
						if (transform.position.y < avoidHeight) {
							if ((Mathf.Repeat(angle, 360) < 270) && (Mathf.Repeat(angle, 360) > 90)) {
								angle -= turnRate;
							} else {
								angle += turnRate;
							}
						} else {
							angle -= turnRate;
						}
					}
	
					// try to shoot the target
					tryShoot(distance, angleDelta);
				}
			}
		}
		
		// aircraft is stalling, turn down to regain speed
		if (status == STALLING) {
			// Recovery turns 5 degrees per step until within 6 degrees of targetAngle, and flight
			// resumes above 60% of cruise speed.
			if (angle < (targetAngle-6)) {
				angle += 5;
			} else if (angle > (targetAngle+6)) {
				angle -= 5;
			}
			
			if (speed > cruiseSpeed*0.6)
				status = FLYING;
		}
		
		// move aircraft
		if (status != DEAD) {
			transform.eulerAngles = new Vector3(0f, 0f, angle);
			
			float cosAngle = Mathf.Cos(angle*Mathf.PI/180);
			float sinAngle = Mathf.Sin(angle*Mathf.PI/180);
			Vector3 heading = new Vector3(cosAngle, sinAngle, 0);
			shootVelocity = heading * cruiseSpeed;
			
			// STANDBY aircraft are rotated but not moved.
			if (status != STANDBY) {			
				// Speed gains thrust minus drag minus the gravity component along the heading. For
				// example, level at cruiseSpeed 0.1 with thrust 0.0004 gives a drag of
				// 0.1/(0.1/0.0004) = 0.0004, so speed holds; climbing subtracts weight*sin(angle).
				drag = (speed/(cruiseSpeed/thrust));
				gravity = weight*Mathf.Sin(angle*Mathf.PI/180);
				speed += (thrust-drag-gravity);
				// Translate works in local space, so moving along x follows the rotation set
				// above.
				transform.Translate(new Vector3(speed, 0f, 0f));
			}
		}

		// aircraft points left
		if ((Mathf.Repeat(angle, 360) > 90) && (Mathf.Repeat(angle, 360) < 270) && (!flipped)) {
			// Mirroring on y keeps the sprite upright while it points left; at exactly 90 or 270
			// degrees the current state is kept.
			flip();
			flipped = true;
		} else if ((Mathf.Repeat(angle, 360) < 90) || (Mathf.Repeat(angle, 360) > 270)) {
			if (flipped) {
				flip();
				flipped = false;
			}
		}
		
	}
	
	/// <summary>
	/// Fires only within 10 units and within 10 degrees of the target bearing, at most once per
	/// shootDelay. The sound plays even when the pool returns no bullet, and the impulse follows
	/// the current heading.
	/// </summary>
	private void tryShoot(float aircraftDistance, float angleDelta) {
		if (aircraftDistance < 10) {
			if ((angleDelta < 10f) || (angleDelta > 350)) {
				if (Time.time > (lastFiredTime + shootDelay)) {
					lastFiredTime = Time.time;
					
					audioSource.pitch = Constants.fighterPitch;
					float fireVol = UnityEngine.Random.Range (Constants.fighterLowVolRange, Constants.fighterHighVolRange);
					fireVol *= PlayerPrefs.GetFloat ("sound volume", 1);
					audioSource.PlayOneShot (bulletSound, fireVol);
					
					GameObject bullet = ObjectPool.instance.GetPooledEnemyBullet();
					if (bullet != null) {
						bullet.SetActive(true);
						bullet.transform.position = gunBarrel.position;
						bullet.transform.rotation = transform.rotation;
						bullet.GetComponent<Rigidbody2D>().AddForce(shootVelocity.normalized*20, ForceMode2D.Impulse);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Scans both friendly fighter pools and then the bomber pool for active, live, non-crashing
	/// aircraft within 20 units. Because the distance bound is shared, a bomber is returned only
	/// when it is nearer than every qualifying fighter; otherwise the closest fighter is returned,
	/// or null if none qualifies.
	/// </summary>
	private GameObject getFriendlyFighter() {
		GameObject closestFighter = null;
		List<GameObject> friendlyFighters = null;
		
		GameObject closestBomber = null;
		List<GameObject> friendlyBombers = null;
		
		Vector2 relativePosition; 
		float distance = 20;
		bool useBomber = false;
		
		// get friendly fighters
		for (int type=0; type<2; type++) {
			if (type == 0) {
				friendlyFighters = ObjectPool.instance.getFriendlyFighters1();
			} else if (type == 1) {
				friendlyFighters = ObjectPool.instance.getFriendlyFighters2();
			}
			
			// find the closest one
			for (int i=0; i<friendlyFighters.Count; i++) {
				if (friendlyFighters[i].activeSelf &&
					(friendlyFighters[i].GetComponent<FriendlyFighter>().getStatus() != FriendlyFighter.DEAD) &&
					(friendlyFighters[i].GetComponent<FriendlyFighter>().getCrashing() != true)) {
					
					relativePosition = (friendlyFighters[i].transform.position-transform.position);
					
					float dist = relativePosition.magnitude;
					
					if ((dist < 20) && (dist < distance)) {
						distance = dist;
						closestFighter = friendlyFighters[i];
					}
				}
			}
		}
		
		// get friendly bombers
		friendlyBombers = ObjectPool.instance.getFriendlyBombers();
		for (int i=0; i<friendlyBombers.Count; i++) {
			if (friendlyBombers[i].activeSelf &&
				(friendlyBombers[i].GetComponent<FriendlyBomber>().getStatus() != FriendlyBomber.DEAD) &&
				(friendlyBombers[i].GetComponent<FriendlyBomber>().getCrashing() != true)) {
				
				relativePosition = (friendlyBombers[i].transform.position-transform.position);
				
				float dist = relativePosition.magnitude;
				
				// check if it is the closest one
				if ((dist < 20) && (dist < distance)) {
					distance = dist;
					closestBomber = friendlyBombers[i];
					useBomber = true;
				}
			}
		}
		
		if (useBomber)
			return closestBomber;
		else
			return closestFighter;
	}
	
	// flips the skin of the aircraft depending on angle
	void flip() {
		Vector3 theScale = transform.localScale;
		theScale.y *= -1;
		transform.localScale = theScale;
	}
	
	/// <summary>
	/// Invoked from killAircraft; restores the live sprite so the pooled object comes back intact,
	/// then deactivates it, which runs OnDisable.
	/// </summary>
	void destroyObject() {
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
