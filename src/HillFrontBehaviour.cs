/*
 * FILE: HillFrontBehaviour.cs
 * DESCRIPTION: Front layer of hills for scenery */

using UnityEngine;

public class HillFrontBehaviour : MonoBehaviour {
	
    //Default size of object(hills)
    float groundTiles;
    //Front hills collision box
    private BoxCollider2D hillCollider;
    //Horizontal length of hill group (same size for each)
    private float hillHorizontalLength;
    //Applies a slower movement to simulate depth
    private float xSpeedFactor;
    //Applies a general slower movement up and down 
    private float ySpeedFactor;
    //Stop spawning hills after the point
    private float endOfLand;
	
	// set up hills on awake
	void Awake () 
	{	
		hillCollider = GetComponent<BoxCollider2D>();
		hillHorizontalLength = hillCollider.size.x / 2;
        groundTiles = 5f;
        // The factors are lower than the back layer's 0.7 and 0.2, so the two layers move at
        // different rates.
        xSpeedFactor = 0.5f;
        ySpeedFactor = 0.1f;
       
    }
	
	// Use this for initialization
	void Start () 
	{

    }
	
	void FixedUpdate () 
	{
        //Scenery moves and depends on the players movement
        if (GameControl.instance.getPlayerTransform().position.x > Constants.endOfFrontHillsLeft)
        {
            if (GameControl.instance.getPlayerTransform().position.x < Constants.endOfFrontHillsRight)
            {
                float dif = (transform.position.x - GameControl.instance.getPlayerTransform().position.x);

                // Wraps by one span of 10 half widths once the layer drifts more than 5 half
                // widths from the player, but only inside the front hill bounds.
                if (dif < -(hillHorizontalLength * groundTiles))
                {
                    transform.Translate(new Vector3((hillHorizontalLength * groundTiles * 2), 0, 0));
                }
                else if (dif > (hillHorizontalLength * groundTiles))
                {
                    transform.Translate(new Vector3(-(hillHorizontalLength * groundTiles * 2), 0, 0));
                }
            }
        }

        float xSpeed = GameControl.instance.getPlayerVelocity().x;
        float ySpeed = GameControl.instance.getPlayerVelocity().y;
        transform.Translate(new Vector3(xSpeed * xSpeedFactor, ySpeed * ySpeedFactor, 0));
    }
}
