/*
 * Tracks hits on a destructible ground object. Once it is destroyed, the object swaps itself for
 * its wrecked version and awards points. Start sets a hit limit from the object's tag, scaled by
 * difficulty. Each bullet raises a counter toward that limit, while any bomb destroys the object
 * at once. killObject does the swap and resets the counter, and addScore pays out only for player
 * bullets and bombs.
 */
using UnityEngine;

public class AirstripStructures : MonoBehaviour
{
    /// <summary>
    /// Hits taken since the last kill; killObject resets it to zero.
    /// </summary>
    int damage;
    int maxDamage;
    public GameObject deadObject; 

    void Start()
    {
        // The cast truncates, so with a factor of 1.7 a japTent (15) needs 25 hits. This relies on
        // Constants.Awake having filled damageList, since an unknown tag throws on lookup.
        maxDamage = (int)(Constants.damageList[gameObject.tag] * GameControl.instance.getDifficultyFactor());
    }

    /// <summary>
    /// Public entry for collisions passed in by other scripts; it applies the same rules as
    /// OnTriggerEnter2D.
    /// </summary>
    public void OnTriggerFromChild2D(Collider2D collision)
    {
        // Any tag containing Bullet counts, so enemy and friendly fire wear the object down too,
        // but only Player Bullet earns points.
        if (collision.gameObject.tag.Contains("Bullet"))
        {
            damage = damage + 1;
            if (damage >= maxDamage)
            {
                killObject();
                if (collision.gameObject.tag == "Player Bullet")
                {
                    addScore();
                    if (gameObject.tag.Contains("jap"))
                    {
                        GameControl.instance.addGroundTargetKill();
                    }
                }
            }
        }
        // Bombs skip the hit counter and destroy the object in one hit, and the bomb itself is
        // deactivated.
        if (collision.gameObject.tag == "Player Bomb" || collision.gameObject.tag == "Enemy Bomb" ||collision.gameObject.tag == "Friendly Bomb")
        {
            killObject();
            if (collision.gameObject.tag == "Player Bomb")
            {
                addScore();
                if (gameObject.tag.Contains("jap"))
                {
                    GameControl.instance.addGroundTargetKill();
                }
            }
            collision.gameObject.SetActive(false);
        }
        // Enemy (jap) targets also pay the bulletHit score on every player hit, on top of any kill
        // score.
        if (collision.gameObject.tag == "Player Bullet" || collision.gameObject.tag=="Player Bomb")
        {
            if (gameObject.tag.Contains("jap"))
            {
                GameControl.instance.changeScore(Constants.scoreList["bulletHit"]);
            }
        }
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag.Contains("Bullet"))
        {
            damage = damage + 1;
            if (damage >= maxDamage)
            {
                killObject();
                if (collision.gameObject.tag == "Player Bullet")
                {
                    addScore();
                    if (gameObject.tag.Contains("jap"))
                    {
                        GameControl.instance.addGroundTargetKill();
                    }
                }
            }
        }
        if (collision.gameObject.tag == "Player Bomb" || collision.gameObject.tag == "Enemy Bomb"   ||collision.gameObject.tag == "Friendly Bomb")
        {
            killObject();
            if (collision.gameObject.tag == "Player Bomb")
            {
                addScore();
                if (gameObject.tag.Contains("jap"))
                {
                    GameControl.instance.addGroundTargetKill();
                }
            }
            collision.gameObject.SetActive(false);
        }
        if (collision.gameObject.tag == "Player Bullet" || collision.gameObject.tag == "Player Bomb")
        {
            if (gameObject.tag.Contains("jap"))
            {
                GameControl.instance.changeScore(Constants.scoreList["bulletHit"]);
            }
        }
    }
    /// <summary>
    /// The explosion is skipped when the pool returns null, and resetting damage gives a
    /// reactivated object its full hit limit again.
    /// </summary>
    public void killObject()
    {
        GameObject explosion = ObjectPool.instance.GetPooledSmallExplosion();
        if (explosion != null)
        {
            explosion.transform.position = transform.position;
            explosion.SetActive(true);
        }
        if (gameObject != null)
        {
            gameObject.SetActive(false);
        }
        if (deadObject != null)
        {
            deadObject.SetActive(true);
        }
        damage = 0;
    }
    public void addScore()
    {
        int value = 0;
        // Tags with no score entry, such as the usa ones, add nothing.
        if(Constants.scoreList.TryGetValue(gameObject.tag, out value))
        {
            GameControl.instance.changeScore(value);
        }
    }
}
