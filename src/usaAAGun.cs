/*
 * Aims a turret barrel at the nearest living enemy fighter and fires paired bullets taken from a
 * shared pool. Each physics step, FixedUpdate asks getEnemyFighter for the closest target across
 * three fighter lists. Within 15 units, it turns the barrel one degree toward that target. Within
 * 12 units and when roughly aligned, it calls shoot. shoot enforces a cooldown, plays a sound and
 * launches up to two bullets along the barrel angle.
 */
using System.Collections.Generic;
using UnityEngine;

public class usaAAGun : MonoBehaviour {
    public GameObject gunBarrel;
    public GameObject firePos1;
    public GameObject firePos2;
    float angleBarrel;
    float turnRate;
    float lastFiredTime;
    float shootDelay;
    float shootVelocity;
    public AudioClip bulletSound;

    //Audio
    AudioSource audioSource;

    void Awake() {
        audioSource = GetComponent<AudioSource>();
    }

    void Start() {
        turnRate = 1.0f;
        // The integer overload of Random.Range excludes its maximum, so the starting angle is a
        // whole degree from 20 to 159.
        angleBarrel = Random.Range(20, 160);
        gunBarrel.transform.eulerAngles = new Vector3(0, 0, angleBarrel);
        shootDelay = 0.2f;
        shootVelocity = 20.0f;
    }

    void FixedUpdate() {
        GameObject enemy = getEnemyFighter();
        if (enemy != null) {
            Vector2 vec = enemy.transform.position - transform.position;
            float enemyDist = vec.magnitude;
            if (enemyDist < 15.0f) {
                float angleToEnemy = Mathf.Atan2(enemy.transform.position.y - transform.position.y,
                    enemy.transform.position.x - transform.position.x) * 180.0f / Mathf.PI;
                angleToEnemy = Mathf.Repeat(angleToEnemy, 360.0f);
                // This is the counterclockwise gap from barrel to target, in [0, 360). For
                // example, a target at 100 and a barrel at 60 give 40, so the barrel turns up. A
                // target at 30 with the same barrel gives 330, so it turns down.
                float angleDiff = Mathf.Repeat(angleToEnemy - Mathf.Repeat(angleBarrel, 360.0f), 360.0f);
                if (angleDiff < 180.0f) {
                    angleBarrel += turnRate;
                    // The barrel is kept between 10 and 170 degrees, so it never points below
                    // horizontal.
                    if (angleBarrel > 170.0f) {
                        angleBarrel = 170.0f;
                    }
                } else {
                    angleBarrel -= turnRate;
                    if (angleBarrel < 10.0f) {
                        angleBarrel = 10.0f;
                    }
                }
                gunBarrel.transform.eulerAngles = new Vector3(0, 0, angleBarrel);
                if (enemyDist < 12.0f) {
                    // Shooting happens only when the target lies within 20 degrees either side of
                    // the barrel.
                    if (angleDiff < 20.0f || angleDiff > 340.0f) {
                        shoot();
                    }
                }
            }
        }
    }

    void shoot() {
        // With shootDelay at 0.2, this allows at most one volley per 0.2 seconds. Because
        // lastFiredTime starts at 0, the first volley waits until Time.time passes 0.2.
        if (Time.time > lastFiredTime + shootDelay) {
            lastFiredTime = Time.time;
            float dx = Mathf.Cos(angleBarrel * Mathf.Deg2Rad);
            float dy = Mathf.Sin(angleBarrel * Mathf.Deg2Rad);
            Vector3 vec = new Vector3(dx, dy, 0);
            // The unit direction times 20 is applied as an impulse, so every bullet leaves with
            // the same speed.
            Vector2 force = (Vector2)vec * shootVelocity;
            audioSource.pitch = Constants.aaGunPitch;
            // The random volume is scaled by the saved sound volume setting, which defaults to 1.
            float volSound = Random.Range(Constants.aaGunLowVolRange, Constants.aaGunHighVolRange) *
                PlayerPrefs.GetFloat("sound volume", 1.0f);
            audioSource.PlayOneShot(bulletSound, volSound);
            GameObject bullet = ObjectPool.instance.GetPooledFriendlyBullet();
            if (bullet != null) {
                bullet.SetActive(true);
                bullet.transform.position = firePos1.transform.position;
                bullet.transform.rotation = gunBarrel.transform.rotation;
                bullet.GetComponent<Rigidbody2D>().AddForce(force, ForceMode2D.Impulse);
            }
            // Each bullet is fetched separately, so if the pool runs dry one or both may be
            // skipped.
            bullet = ObjectPool.instance.GetPooledFriendlyBullet();
            if (bullet != null) {
                bullet.SetActive(true);
                bullet.transform.position = firePos2.transform.position;
                bullet.transform.rotation = gunBarrel.transform.rotation;
                bullet.GetComponent<Rigidbody2D>().AddForce(force, ForceMode2D.Impulse);
            }
        }
    }

    GameObject getEnemyFighter() {
        GameObject minFighter = null;
        List<GameObject> fighters = null;
        Vector2 vec;
        // Only fighters nearer than 20 units qualify, and on equal distances the first one found
        // is kept.
        float minDist = 20.0f;
        for (int listNo = 0; listNo < 3; listNo++) {
            if (listNo == 0) {
                fighters = ObjectPool.instance.getFighters1();
            } else if (listNo == 1) {
                fighters = ObjectPool.instance.getFighters2();
            } else if (listNo == 2) {
                fighters = ObjectPool.instance.getFighters3();
            }
            for (int fighterNo = 0; fighterNo < fighters.Count; fighterNo++) {
                if (fighters[fighterNo].activeSelf && fighters[fighterNo].GetComponent<EnemyModel>().getStatus() !=
                    EnemyModel.DEAD) {
                    vec = fighters[fighterNo].transform.position - transform.position;
                    float enemyDist = vec.magnitude;
                    if (enemyDist < 20.0f && enemyDist < minDist) {
                        minDist = enemyDist;
                        minFighter = fighters[fighterNo];
                    }
                }
            }
        }
        return minFighter;
    }
}
