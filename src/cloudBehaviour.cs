/*
 * Keeps a cloud sprite drifting near the player. It shifts with the player's velocity for a
 * parallax effect. When it falls more than 30 units behind or ahead, it reappears on the far side
 * at a new random height and scale.
 */
using UnityEngine;

public class cloudBehaviour : MonoBehaviour
{
    public Sprite[] cloudSprite;
    int cloudType;
    float minCloudHeight;
    float maxCloudHeight;
    float xSpeedFactor;
    float ySpeedFactor;
    // Use this for initialization
    void Awake ()
    {
        // Starts on the first sprite; setCloudType can change it, and its index must lie within
        // cloudSprite.
        gameObject.GetComponent<SpriteRenderer>().sprite = cloudSprite[0];
        minCloudHeight = 7;
        maxCloudHeight = 15;
        setCloudScale(1.0f);
        xSpeedFactor = 0.7f;
        ySpeedFactor = 0.2f;
        // Integer arguments pick the int overload, so x is a whole number from -30 to 29.
        float xValue = Random.Range(-30, 30);
        float yValue = Random.Range(minCloudHeight, maxCloudHeight);
        transform.position = new Vector3(xValue,yValue, 0);
    }
	
	void FixedUpdate ()
    {
        float posX = GameControl.instance.getPlayerTransform().position.x;
        // A cloud past the right edge comes back 15 to 30 units left of the player, and a cloud
        // past the left edge comes back on the right.
        if (transform.position.x > posX + 30)
        {
            float xValue = Random.Range(posX - 15 , posX - 30);
            float yValue = Random.Range(minCloudHeight, maxCloudHeight);
            transform.position = new Vector3(xValue, yValue, 0);
            setCloudScale(Random.Range(0.9f , 1.2f));
        }
        else if (transform.position.x < posX - 30)
        {
            float xValue = Random.Range(posX + 15, posX + 30);
            float yValue = Random.Range(minCloudHeight, maxCloudHeight);
            transform.position = new Vector3(xValue, yValue, 0);
            setCloudScale(Random.Range(0.9f, 1.2f));
        }
        float xSpeed = GameControl.instance.getPlayerVelocity().x;
        float ySpeed = GameControl.instance.getPlayerVelocity().y;
        // Each step the cloud moves by 70% of the player's x velocity and 20% of the y velocity.
        transform.Translate(new Vector3(xSpeed * xSpeedFactor, ySpeed * ySpeedFactor, 0));
	}
    public void setCloudScale(float scale)
    {
        Vector3 cloudScale = new Vector3(scale, scale, 1.0f);
        transform.localScale = cloudScale;
    }
    public void setCloudStartPosition(float x, float y)
    {
        transform.position = new Vector3(x, y,0f);
    }
    public void setCloudRandomPosition()
    {
        float posX = GameControl.instance.getPlayerTransform().position.x;
        float xValue = Random.Range(posX - 30, posX + 30);
        float yValue = Random.Range(minCloudHeight, maxCloudHeight);
        transform.position = new Vector3(xValue, yValue, 0);
    }
    public void setCloudType(int value)
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = cloudSprite[value];
    }
}
