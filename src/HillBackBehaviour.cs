/*
 * FILE: HillBackBehaviour.cs
 * DESCRIPTION: Back layer of hills for scenery */

using UnityEngine;

public class HillBackBehaviour : MonoBehaviour {
	
    //Default size of object(hills)
    float groundTiles;
    //Back hills collision box
    private BoxCollider2D hillCollider;
    //Horizontal length of hill group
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
		// Half the collider width is used, so one wrap jump of length * groundTiles * 2 moves the
		// hills a full 5 collider widths.
		hillHorizontalLength = hillCollider.size.x / 2;
        groundTiles = 5f;
        xSpeedFactor = 0.7f;
        ySpeedFactor = 0.2f;

    }
	
	// Use this for initialization
	void Start () 
	{
      
    }
    //Animation
	void FixedUpdate () 
	{
        if(GameControl.instance.getIsGamePaused())
        {
            return;
        }
        //Scenery moves side to side depending on players movement
        if (GameControl.instance.getPlayerTransform().position.x > Constants.endOfBackhillsLeft)
        {
            if (GameControl.instance.getPlayerTransform().position.x < Constants.endOfBackhillsRight)
            {
                float dif = (transform.position.x - GameControl.instance.getPlayerTransform().position.x);

                // Once the hills fall more than 5 half widths behind or ahead of the player, they
                // jump a full span the other way. This keeps the layer looping around the player.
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
        // Moving the hills with 0.7 of the player's x velocity and 0.2 of its y velocity makes
        // them lag the foreground and look distant. The values are per physics step.
        transform.Translate(new Vector3(xSpeed * xSpeedFactor, ySpeed * ySpeedFactor, 0));

    }
}
