/*
 * Pooled bullet that switches itself off after one second or on its first impact, showing a hit
 * effect when it strikes.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
    void OnEnable ()
    {
        Invoke("destroy", 1);
    }
    void destroy()
    {
        gameObject.SetActive(false);
    }
    void OnDisable()
    {
        // Cancels the pending timer so that a bullet reused before the timer fires isn't switched
        // off early.
        CancelInvoke();
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        // Bullets pass through bombers of their own side without a hit.
        if ((gameObject.tag == "Enemy Bullet") && (collision.gameObject.tag == "Enemy Bomber"))
        {

        }
        else if ((gameObject.tag == "Friendly Bullet") && (collision.gameObject.tag == "Friendly Bomber"))
        {

        }
        else
        {
            showHit();
            gameObject.SetActive(false);
        }
    }
    public void showHit()
    {
        GameObject bulletHit = ObjectPool.instance.GetPooledBulletHit();
        if (bulletHit != null)
        {
            bulletHit.SetActive(true);
            bulletHit.transform.position = transform.position;
        }
    }

}
