/*
 * Leapfrogs a ground tile past the player so a few tiles seem to cover the island, and stops doing
 * so near the island's ends.
 */
using UnityEngine;

public class BackgroundBehaviour : MonoBehaviour {

    float groundTiles;
    BoxCollider2D groundCollider;
    float groundHorizontalLength;
    float endOfLand; 
    // Use this for initialization
    void Awake () {
        groundCollider = GetComponent<BoxCollider2D>();
        // This is half the collider's width; the wrap threshold is five of these and each jump is
        // ten.
        groundHorizontalLength = groundCollider.size.x / 2.0f;
        groundTiles = 5.0f;
        // 10.22 × 55 = 562.1 units; while the player is beyond this on either side, the tile stays
        // put.
        endOfLand = Constants.groundWidth * (Constants.islandWidth - 3);
    }
	
	void FixedUpdate ()
    {
        if (GameControl.instance.getPlayerTransform().position.x > -endOfLand)
        {
            if (GameControl.instance.getPlayerTransform().position.x < endOfLand)
            {
                float value = transform.position.x - GameControl.instance.getPlayerTransform().position.x;
                // A tile too far left of the player jumps right, and one too far right jumps left.
                if (value < -groundHorizontalLength * (groundTiles))
                {
                    transform.Translate(new Vector3(groundHorizontalLength * (groundTiles * 2), 0f, 0f));
                }
                else if (groundHorizontalLength * (groundTiles) < value)
                {
                    transform.Translate(new Vector3(-groundHorizontalLength * (groundTiles * 2), 0f, 0f));
                }
            }
        }
	}
}
