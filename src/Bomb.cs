/*
 * Moves a dropped bomb along a falling arc and turns it into a small explosion when it touches the
 * ground.
 */
using UnityEngine;

public class Bomb : MonoBehaviour
{
    float xSpeed;
    float ySpeed;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Ground")
        {
            showExplosion(transform.position);
            gameObject.SetActive(false);
        }
    }
    void showExplosion(Vector3 position)
    {
        GameObject explosion = ObjectPool.instance.GetPooledSmallExplosion();
        if (explosion != null)
        {
            explosion.transform.position = position;
            explosion.SetActive(true);
        }
    }
    /// <summary>
    /// Sets the starting velocity per physics step; without this call the bomb falls from rest.
    /// </summary>
    public void setSpeed(Vector3 value)
    {
        xSpeed = value.x;
        ySpeed = value.y;
    }
    void FixedUpdate ()
    {
        // Gravity is fixed per physics step: starting from (0.1, 0), one step gives (0.1, -0.001),
        // an angle of about -0.57°.
        ySpeed = ySpeed - 0.001f;
        // Converted to degrees so the bomb points along its flight path.
        float angle = Mathf.Rad2Deg * (Mathf.Atan2(ySpeed, xSpeed));
        float speed = (Mathf.Sqrt((ySpeed * ySpeed) + (xSpeed * xSpeed)));
        transform.eulerAngles = new Vector3(0, 0, angle);
        // Moving along local x after the rotation makes each step follow the velocity.
        transform.Translate(new Vector3(speed, 0f, 0f));
    }
}
