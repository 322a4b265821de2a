/*
 * Drives one pooled friendly bomber. Each FixedUpdate steps a status machine (STANDBY, TAKEOFF,
 * FLYING, STALLING, DEAD), steers the heading angle, then moves the plane along that heading with
 * a thrust, drag and gravity speed model. While flying and intact it loiters around loiterPosition
 * at loiterAltitude, shoots nearby enemy fighters from four barrels and sometimes bombs airstrips
 * with JAP status. Trigger contacts set isCrashing, which hands steering to a nose-down tilt. A
 * Ground contact makes it a wreck that deactivates itself five seconds later, and OnDisable then
 * resets it for reuse.
 */
using System.Collections.Generic;
using UnityEngine;

public class FriendlyBomber : MonoBehaviour
{
    private int type;

    /// <summary>
    /// Starts as TAKEOFF, but Awake overwrites it with STANDBY, so the real starting state comes
    /// through setStatus.
    /// </summary>
    private int status = TAKEOFF;
    /// <summary>
    /// Only LOITER is ever assigned, so the loiter branch is the only fight behaviour FixedUpdate
    /// runs.
    /// </summary>
    private int fightStatus = LOITER;
    /// <summary>
    /// Nose-down heading chosen on entering a stall. It is derived from the unwrapped angle and
    /// compared against it unwrapped.
    /// </summary>
    private float targetAngle;

    private float thrust;
    private float gravity;
    private float drag;
    private float cruiseSpeed;
    private float weight;
    private Vector3 velocity;
    /// <summary>
    /// True while localScale.y is negated, so flip runs once per crossing of 90° or 270° rather
    /// than every step.
    /// </summary>
    private bool flipped = false;
    private bool isCrashing;
    private float angle;
    private float speed;
    private float avoidFactorGround;
    /// <summary>
    /// Shared by shoot and dropBomb, so bullets and bombs together leave at most once per
    /// shootDelay.
    /// </summary>
    private float lastFiredTime;
    private float shootDelay;

    public GameObject aliveSprite;
    public GameObject deadSprite;

    public static int BOMBER1 = 0;

    /// <summary>
    /// STANDBY, LOITER and RIGHT all equal 0; in this class each is compared only against its own
    /// field (status, fightStatus, flightDirection).
    /// </summary>
    public static int TAKEOFF = 1;
    public static int FLYING = 2;
    public static int STANDBY = 0;
    public static int LOITER = 0;
    public static int STALLING = 3;
    public static int RIGHT = 0;
    public static int LEFT = 1;
    public static int DEAD = 4;

    private int damage = 0;
    private int maxDamage;

    private int flightDirection = 0;
    private float loiterPosition = 0f;
    /// <summary>
    /// Half-width of the loiter band: the plane reverses once it passes loiterPosition plus or
    /// minus this value.
    /// </summary>
    private float loiterDistance = 500f;
    private float loiterAltitude = 10f;

    private float loiterMaxClimbAngle = 11f;
    /// <summary>
    /// Degrees turned per FixedUpdate while loitering. A larger value also lowers minAltitude,
    /// since the plane can pull up faster.
    /// </summary>
    private float turnRate;

    private Animator animator;
    private GameObject smoke;

    public Transform gunBarrel1, gunBarrel2, gunBarrel3, gunBarrel4;
    public AudioClip bulletSound;
    private AudioSource audioSource;

    // Use this for initialization
    void Awake()
    {
        // Sets the same BOMBER1 flight values as setType, so the plane has usable numbers before
        // setType runs; maxDamage is the one value set only there.
        audioSource = GetComponent<AudioSource>();
        animator = GetComponentInChildren<Animator>();
        animator.speed = 3f;
        thrust = 0.001f;
        cruiseSpeed = 0.09f + Random.Range(-0.01f, 0.01f);
        weight = 0.0025f;
        speed = 0f;
        damage = 0;
        turnRate = 2f + Random.Range(-0.1f, 0.1f);
        flightDirection = RIGHT;
        status = STANDBY;
        loiterMaxClimbAngle = 11f;
        shootDelay = 0.2f;
        avoidFactorGround = 200;
        loiterPosition = 0f;
        loiterDistance = 500f;
        loiterAltitude = 10f;
    }

    void OnDisable()
    {
        // Runs when the pooled object is deactivated, so a reused plane starts in STANDBY with no
        // damage or crash; setFlightDirection sets the angle again.
        status = STANDBY;
        fightStatus = LOITER;
        isCrashing = false;
        damage = 0;
        speed = 0f;
        animator.speed = 3f;
    }

    public void setFlightDirection(int value)
    {
        // Any value other than RIGHT points the nose at 180°. The rotation is applied at once, so
        // the plane faces the right way before its first FixedUpdate.
        flightDirection = value;
        if (flightDirection == RIGHT)
        {
            angle = 0f;
        }
        else
        {
            angle = 180f;
        }
        transform.eulerAngles = new Vector3(0f, 0f, angle);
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

    public void setType(int value)
    {
        // Only BOMBER1 has tuning here. For every type maxDamage comes from the friendlyBomber
        // entry, and until this runs maxDamage stays 0.
        type = value;
        if (type == BOMBER1)
        {
            thrust = 0.001f;
            cruiseSpeed = 0.09f + Random.Range(-0.01f, 0.01f);
            weight = 0.0025f;
            speed = 0f;
            damage = 0;
            turnRate = 2f + Random.Range(-0.1f, 0.1f);
            loiterMaxClimbAngle = 11f;
            shootDelay = 0.2f;
            avoidFactorGround = 200;
        }
        maxDamage = Constants.damageList["friendlyBomber"];
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        //if not taking off or in standby mode then we should start crashing when
        //we hit a vegetation, village, ground etc
        if (status != TAKEOFF && status != STANDBY)
        {

            // Tags containing usa or jap, or a Dead Object, start this plane's crash. For live usa
            // or jap objects the other side is also told to die, through GunBarrel for AAGunBarrel
            // tags and AirstripStructures otherwise.
            if (collision.gameObject.tag.Contains("usa") || collision.gameObject.tag.Contains("jap") || collision.gameObject.tag == "Dead Object")
            {
                showExplosion(transform.position);

                if (!isCrashing)
                {
                    isCrashing = true;
                    startSmoke();
                }

                if (collision.gameObject.tag != "Dead Object")
                {
                    //if we have hit a gun barrel tell it that it died
                    if (collision.gameObject.tag.Contains("AAGunBarrel"))
                    {
                        collision.GetComponent<GunBarrel>().killObject();
                    }
                    else //otherwise it was an airstrip structure
                    {
                        collision.GetComponent<AirstripStructures>().killObject();
                    }
                }
            }

            // Scenery hit while flying is deactivated with its own explosion, and this plane
            // starts crashing as well.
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

        //mid air collisions
        if (collision.gameObject.tag.Contains("Fighter") || collision.gameObject.tag.Contains("Bomber"))
        {
            // Applies only when the mid air collisions preference is on, and in every status,
            // since it sits outside the TAKEOFF and STANDBY guard above.
            if (GameControl.instance.getBoolPref("mid air collisions", false))
            {
                showExplosion(transform.position);

                if (!isCrashing)
                {
                    isCrashing = true;
                    startSmoke();
                }
            }
        }

        //bullet damage
        if (collision.gameObject.tag.Contains("Bullet"))
        {
            //if a plane has been shot by another plane it doesnt count
            if (collision.gameObject.tag != "Friendly Bullet")
            {
                damage++;
            }

            // Friendly bullets add no damage but still reach this check, so while maxDamage is 0
            // any bullet contact starts a crash. With maxDamage 3, the third enemy bullet sets
            // isCrashing.
            if (damage >= maxDamage)
            { //in this case damage means health
                if (!isCrashing)
                { //if we havent already been hit
                    showExplosion(transform.position); // play explosion
                    isCrashing = true;
                    startSmoke(); //play crash animation
                }
            }
        }

        //ground crash
        if (collision.gameObject.tag == "Ground" && status != DEAD)
        {
            aliveSprite.SetActive(false);
            deadSprite.SetActive(true);
            status = DEAD;
            speed = 0f;
            animator.speed = 0f;
            killAircraft();
        }
    }

    //activates a plane smoke object
    private void startSmoke()
    {
        // The pool may return null, and the crash then goes on without smoke. Parenting makes the
        // smoke follow the falling plane.
        smoke = ObjectPool.instance.GetPooledAircraftSmoke();

        if (smoke != null)
        {
            smoke.transform.parent = transform;
            smoke.transform.position = transform.position;
            smoke.SetActive(true);
        }
    }

    //activates a small explosion object
    void showExplosion(Vector3 position)
    {
        GameObject explosion = ObjectPool.instance.GetPooledSmallExplosion();

        if (explosion != null)
        {
            explosion.transform.position = position;
            explosion.SetActive(true);
        }
    }

    void killAircraft()
    {
        // Only detaches the smoke and stops emission, so existing particles fade where they are.
        // FixedUpdate keeps the reference and deactivates it once IsAlive turns false.
        if (smoke != null)
        {
            smoke.transform.parent = null;
            smoke.GetComponent<ParticleSystem>().Stop(true, ParticleSystemStopBehavior.StopEmitting);
        }
        showExplosion(transform.position);
        Invoke("destroyObject", 5f);
    }

    void FixedUpdate()
    {
        //deactivate smoke effect when not needed anymore
        if (smoke != null)
        {
            // IsAlive(true) also counts child particle systems, so the smoke is returned only when
            // every part has finished.
            if (!smoke.GetComponent<ParticleSystem>().IsAlive(true))
            {
                smoke.SetActive(false);
                smoke = null;
            }
        }

        if (status == TAKEOFF)
        {
            //if we havent crashed then we want to take off straight
            if (!isCrashing)
            {
                //once we have sufficient speed we can start taking off
                if (speed > (cruiseSpeed * 0.8))
                {
                    if (flightDirection == RIGHT)
                    {
                        angle += 0.7f;
                    }
                    if (flightDirection == LEFT)
                    {
                        angle -= 0.7f;
                    }
                }
                if (transform.position.y > 3f)
                {
                    status = FLYING;
                    animator.SetBool("wheelsDown", false);
                }
            }
            else
            { //if we have crashed we tilt down
                // Steers toward straight down. Wrapped headings between 90 and 265 rotate
                // counterclockwise and others clockwise, so 30° falls through 0 to -90, which is
                // 270°. Near 265 the two branches alternate, so the nose settles around 265°.
                if (Mathf.Repeat(angle, 360f) > 90 && Mathf.Repeat(angle, 360f) < 265) //turn in both directions towards the with smallest
                {                                          // positive angle to tilt down
                    angle += 0.4f;
                }
                else
                {
                    angle -= 0.4f;
                }

            }
        }

        if (status == FLYING)
        {
            if (isCrashing)
            {
                //turn in both directions towards the with smallest
                // positive angle to tilt down
                if (Mathf.Repeat(angle, 360f) > 90 && Mathf.Repeat(angle, 360f) < 265) //turn towards 270
                {
                    angle += 0.4f;
                }
                else
                {
                    angle -= 0.4f;
                }
            }

            // Below 30% of cruiseSpeed the heading is mirrored across the horizontal, so the nose
            // points down on the same side: 80° gives a target of -80°, and 100° gives 260°. The
            // rest of this FLYING block still runs once this step.
            if (speed < (cruiseSpeed * 0.3))
            {
                status = STALLING;
                if (Mathf.Repeat(angle, 360f) > (90))
                {
                    targetAngle = angle + 2 * (180 - Mathf.Repeat(angle, 360f));
                }
                else if (Mathf.Repeat(angle, 360f) <= (90))
                {
                    targetAngle = angle - 2 * Mathf.Repeat(angle, 360f);
                }

            }

            if (!isCrashing && status != DEAD)
            {
                shootModel();
                bomb();
            }

            if (fightStatus == LOITER)
            {
                if (!isCrashing)
                {
                    // loiterAngle is the heading wanted this step: level, or loiterMaxClimbAngle
                    // up or down when more than 0.1 from loiterAltitude, mirrored about 180° when
                    // flying left. On a step where the direction flips, it stays 0.
                    float loiterAngle = 0f; //for turning towards target angle

                    if (flightDirection == RIGHT)
                    {
                        if (transform.position.x < loiterPosition + loiterDistance)
                        {
                            // Also reverses at the island edge, plus or minus islandWidth times
                            // groundWidth, even if the loiter band reaches past it.
                            if (transform.position.x < Constants.islandWidth * Constants.groundWidth)
                            {
                                //base the target angle on the relative position
                                //to the target altitude
                                if (transform.position.y < (loiterAltitude - 0.1))
                                {
                                    loiterAngle = loiterMaxClimbAngle;
                                }
                                else if (transform.position.y > (loiterAltitude + 0.1))
                                {
                                    loiterAngle = -loiterMaxClimbAngle;
                                }
                                else
                                {
                                    loiterAngle = 0f;
                                }
                            }
                            else
                            { // we are at the limit of the island
                                flightDirection = LEFT; //so turn back around
                            }
                        }
                        else
                        { // we are far enough away from target
                            flightDirection = LEFT; //so turn back around
                        }
                    }
                    else if (flightDirection == LEFT)
                    {
                        if (transform.position.x > loiterPosition - loiterDistance)
                        {
                            if (transform.position.x > -Constants.islandWidth * Constants.groundWidth)
                            {
                                if (transform.position.y < (loiterAltitude - 0.1))
                                {
                                    loiterAngle = 180 - loiterMaxClimbAngle;
                                }
                                else if (transform.position.y > (loiterAltitude + 0.1))
                                {
                                    loiterAngle = 180 + loiterMaxClimbAngle;
                                }
                                else
                                {
                                    loiterAngle = 180f;
                                }
                            }
                            else //we are at the limit of the island
                            {
                                flightDirection = RIGHT; //so turn back around
                            }
                        }
                        else
                        { //we are far enough away from target
                            flightDirection = RIGHT; //so turn back around
                        }
                    }

                    //check for ground avoidance
                    //if the difference in angle is over 180 the plane will turn the wrong way
                    //therefore we make this compensation
                    float angleDifference = Mathf.Repeat(Mathf.Repeat(angle, 360f) - Mathf.Repeat(loiterAngle, 360f), 360f);
                    //min altitude before avoidance takes over depends on speed
                    float minAltitude = 3f + (speed * avoidFactorGround * (1f / turnRate));
                    // Within 3° the heading snaps to the target instead of stepping past it by
                    // turnRate.
                    if (angleDifference < 3f || angleDifference > 357f)
                    {
                        angle = loiterAngle;
                    }
                    else if (angleDifference < 180)
                    { //if angle is closer to a turn to the left then take that
                        // Below minAltitude the chosen turn direction is ignored and the nose is
                        // pulled up. Headings in the left half (90 to 270) decrease toward 90, and
                        // others increase toward 90.
                        if (transform.position.y < minAltitude)
                        { //ground avoidance
                            if (((Mathf.Repeat(angle, 360f) < 270) && (Mathf.Repeat(angle, 360f) > 90)))
                            {
                                angle -= turnRate;
                            }
                            else
                            {
                                angle += turnRate;
                            }
                        }
                        else
                        {
                            angle -= turnRate; // rotate plane to the left by a small amount
                        }
                    }
                    else //if angle is closer to a turn to the right then take that
                    {
                        if (transform.position.y < minAltitude)
                        {
                            if (((Mathf.Repeat(angle, 360f) < 270) && (Mathf.Repeat(angle, 360f) > 90)))
                            {
                                angle -= turnRate;
                            }
                            else
                            {
                                angle += turnRate;
                            }
                        }
                        else
                        {
                            angle += turnRate; // rotate plane to the right by a small amount
                        }
                    }
                }
            }
        }

        if (status == STALLING)
        {
            // Turns 5° per step until within 6° of targetAngle. Once speed passes 60% of
            // cruiseSpeed, FLYING resumes.
            if ((angle < targetAngle - 6f))
            {
                angle += 5f;
            }
            else if ((angle > targetAngle + 6f))
            {
                angle -= 5f;
            }

            if (speed > (cruiseSpeed * 0.6))
            {
                status = FLYING;
            }
        }

        if (status != DEAD)
        {
            // Rotation is applied in every living status, so a STANDBY plane faces its set heading
            // without moving.
            transform.eulerAngles = new Vector3(0, 0, angle);

            //angle based calculations
            float cosAngle = Mathf.Cos(angle * Mathf.Deg2Rad);
            float sinAngle = Mathf.Sin(angle * Mathf.Deg2Rad);
            Vector3 heading = new Vector3(cosAngle, sinAngle, 0f);

            if (status != STANDBY)
            {
                // drag equals speed * thrust / cruiseSpeed, so in level flight speed settles at
                // cruiseSpeed, where drag matches thrust. Climbing at 11° adds 0.0025 * sin 11° ≈
                // 0.00048 of loss, so speed settles near 0.09 * (1 - 0.48) ≈ 0.047, while diving
                // raises it.
                drag = speed / (cruiseSpeed / thrust);
                gravity = weight * Mathf.Sin(angle * Mathf.Deg2Rad);
                speed = speed + thrust - drag - gravity;

                // Translate moves in local space, along the rotated heading. velocity is kept only
                // to pass to dropped bombs.
                velocity = heading * speed;
                transform.Translate(new Vector3(speed, 0f, 0f));
            }
        }

        //flip model (done when on back)
        if (Mathf.Repeat(angle, 360f) > 90f && Mathf.Repeat(angle, 360f) < 270f && !flipped)
        {
            flip();
            flipped = true;
        }
        else if (Mathf.Repeat(angle, 360f) < 90f || Mathf.Repeat(angle, 360f) > 270f)
        {
            if (flipped)
            {
                flip();
                flipped = false;
            }
        }
    }

    private void playBulletSound()
    {
        audioSource.pitch = Constants.bomberPitch;
        // Random volume within the bomber range, scaled by the saved sound volume preference,
        // which is 1 if unset.
        float randVol = Random.Range(Constants.BomberLowVolRange, Constants.BomberHighVolRange)
            * PlayerPrefs.GetFloat("sound volume", 1f);
        audioSource.PlayOneShot(bulletSound, randVol);
    }

    private void shoot(Transform gunBarrelTransform, float angleToAircraft, Vector2 vectorToAircraft)
    {
        // The first barrel to ask after shootDelay fires and updates lastFiredTime, so other
        // barrels in the same step are refused. The sound plays and the delay restarts even if the
        // pool returns no bullet.
        if (Time.time > lastFiredTime + shootDelay)
        {
            lastFiredTime = Time.time;
            playBulletSound();
            GameObject bullet = ObjectPool.instance.GetPooledFriendlyBullet();
            if (bullet != null)
            {
                bullet.SetActive(true);
                bullet.transform.position = gunBarrelTransform.position;
                bullet.transform.eulerAngles = new Vector3(0, 0, angleToAircraft);
                // An impulse of 20 along the normalized direction, so bullet speed does not depend
                // on target distance.
                bullet.GetComponent<Rigidbody2D>().AddForce(vectorToAircraft.normalized * 20f, ForceMode2D.Impulse);
            }
        }
    }

    private void bomb()
    {
        // Reads the first getBases() entries of airstrips. Each JAP airstrip within 25 units
        // horizontally gives a 24 in 1000 chance per step, since Range(0, 1000) yields 0 to 999
        // and 976 to 999 pass.
        List<GameObject> airstrips = ObjectPool.instance.getAirstrips();
        float distanceFromAirstrip = 25f;

        for (int i = 0, n = GameControl.instance.getBases(); i < n; i++)
        {
            if (airstrips[i].GetComponent<AirstripModel>().getStatus() == AirstripModel.JAP)
            {
                if (Mathf.Abs(transform.position.x - airstrips[i].transform.position.x) < distanceFromAirstrip)
                {
                    if (Random.Range(0, 1000) > 975)
                    {
                        dropBomb();
                    }
                }
            }
        }
    }

    private void dropBomb()
    {
        // Shares lastFiredTime with the guns, so a bomb also delays the next bullet. The bomb
        // takes the plane's rotation and current velocity.
        if (Time.time > lastFiredTime + shootDelay && !isCrashing && status != DEAD)
        {
            lastFiredTime = Time.time;
            GameObject bomb = ObjectPool.instance.GetPooledFriendlyBomb();
            if (bomb != null)
            {
                bomb.SetActive(true);
                bomb.transform.position = this.transform.position;
                bomb.transform.rotation = this.transform.rotation;
                bomb.GetComponent<Bomb>().setSpeed(velocity);
            }
        }
    }

    private void shootModel()
    {
        // Scans the three fighter pools and passes each active, alive, non-crashing fighter within
        // 10 units to chooseGunBarrel. Several may qualify in one step, but shoot's delay limits
        // firing.
        List<GameObject> enemyAircrafts = null;

        for (int i = 0; i < 3; i++)
        {
            if (i == 0)
            {
                enemyAircrafts = ObjectPool.instance.getFighters1();
            }
            else if (i == 1)
            {
                enemyAircrafts = ObjectPool.instance.getFighters2();
            }
            else if (i == 2)
            {
                enemyAircrafts = ObjectPool.instance.getFighters3();
            }

            for (int j = 0; j < enemyAircrafts.Count; j++)
            {
                if (enemyAircrafts[j].activeSelf)
                {
                    if (enemyAircrafts[j].GetComponent<EnemyModel>().getStatus() != EnemyModel.DEAD)
                    {
                        if (!enemyAircrafts[j].GetComponent<EnemyModel>().getCrashing())
                        {
                            Vector2 vectorToAircraft = enemyAircrafts[j].transform.position - transform.position;
                            if (vectorToAircraft.magnitude < 10f)
                            {
                                chooseGunBarrel(vectorToAircraft);
                            }
                        }
                    }
                }
            }
        }
    }

    private void chooseGunBarrel(Vector2 vectorToAircraft)
    {
        // Atan2 in degrees, wrapped to 0 to 360 in world space, with 0 to the right and 90 above.
        // Sectors depend on flightDirection and overlap: facing right, a target at 30° fits barrel
        // 1 (0 to 160) and barrel 3 (under 45), and barrel 1 fires. Types other than BOMBER1 never
        // shoot.
        float angleToAircraft = Mathf.Repeat((Mathf.Atan2(vectorToAircraft.y, vectorToAircraft.x) * 180) / Mathf.PI, 360f);
        if (type == BOMBER1)
        {
            if (flightDirection == RIGHT)
            {
                if (angleToAircraft > 0f & angleToAircraft < 160)
                {
                    shoot(gunBarrel1, angleToAircraft, vectorToAircraft);
                }
                if (angleToAircraft > 180f & angleToAircraft < 350)
                {
                    shoot(gunBarrel2, angleToAircraft, vectorToAircraft);
                }
                if (angleToAircraft < 45f || angleToAircraft > 315f)
                {
                    shoot(gunBarrel3, angleToAircraft, vectorToAircraft);
                }
                if (angleToAircraft > 120f & angleToAircraft < 240)
                {
                    shoot(gunBarrel4, angleToAircraft, vectorToAircraft);
                }
            }
            if (flightDirection == LEFT)
            {
                if (angleToAircraft > 20f & angleToAircraft < 180)
                {
                    shoot(gunBarrel1, angleToAircraft, vectorToAircraft);
                }
                if (angleToAircraft > 190f & angleToAircraft < 360)
                {
                    shoot(gunBarrel2, angleToAircraft, vectorToAircraft);
                }
                if (angleToAircraft > 135 & angleToAircraft < 225)
                {
                    shoot(gunBarrel3, angleToAircraft, vectorToAircraft);
                }
                if (angleToAircraft < 60f || angleToAircraft > 300f)
                {
                    shoot(gunBarrel4, angleToAircraft, vectorToAircraft);
                }
            }
        }
    }

    //model flipping around
    private void flip()
    {
        Vector3 theScale = transform.localScale;
        theScale.y *= -1;
        transform.localScale = theScale;
    }

    //is invoked after the aircraft has crashed
    void destroyObject()
    {
        // Restores the alive sprite before deactivating, so the pooled plane looks intact next
        // time. Deactivation triggers OnDisable, which clears the flight and damage state.
        aliveSprite.SetActive(true);
        deadSprite.SetActive(false);
        gameObject.SetActive(false);
    }

    public int getStatus()
    {
        return status;
    }

    public bool getCrashing()
    {
        return isCrashing;
    }
}
