/*
 * Destroys a village after enough bullet hits or any single bomb, then shows a pooled small
 * explosion in its place. Score goes to GameControl only when the bullet or bomb is tagged as the
 * player's.
 */
using UnityEngine;

public class VillageScript : MonoBehaviour
{

    private int damage;

    // Start is called before the first frame update
    void Start()
    {
        damage = 0;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Any tag containing "Bullet" counts as a hit, but only the exact tag "Player Bullet"
        // earns score.
        if (collision.gameObject.tag.Contains("Bullet"))
        {
            damage++;
            if (collision.gameObject.tag == "Player Bullet")
            {
                GameControl.instance.changeScore(Constants.scoreList["bulletHit"]);
            }
            if (damage >= Constants.damageList["village"])
            {
                killItem();
                if (collision.gameObject.tag == "Player Bullet")
                {
                    GameControl.instance.changeScore(Constants.scoreList["villageScore"]);
                }
            }
        }
        if (collision.gameObject.tag == "Player Bomb" ||
            collision.gameObject.tag == "Enemy Bomb" ||
            collision.gameObject.tag == "Friendly Bomb")
        {
            killItem();
            // The bomb is used up by the village and deactivated with it.
            collision.gameObject.SetActive(false);
            if (collision.gameObject.tag == "Player Bomb")
            {
                GameControl.instance.changeScore(Constants.scoreList["villageScore"]);
            }
        }
    }

    // Deactivate this object and retrn to object pool
    private void killItem()
    {
        GameObject explosion = ObjectPool.instance.GetPooledSmallExplosion();
        // The pool can return null, and the village still disappears, just without an explosion.
        if (explosion != null)
        {
            explosion.transform.position = this.transform.position;
            explosion.SetActive(true);
        }
        this.gameObject.SetActive(false);
    }
}
