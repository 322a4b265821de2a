/*
 * Moves a sea tile along with the player once the player passes the right shore, so a few tiles
 * fill an endless sea: it hops ten half-widths whenever it drifts more than five half-widths away.
 */
using UnityEngine;

public class SeaRightBehaviour : MonoBehaviour {

	float seaTiles;
	BoxCollider2D seaCollider;
	float seaHorizontalLength;
	float endOfLand;
	
	
	
	
	void Awake () {
		
		seaCollider = GetComponent<BoxCollider2D>();
		seaHorizontalLength = seaCollider.size.x / 2;
		seaTiles = 5;
		
		// Same x at which a shore with whichShore 0 is placed.
		endOfLand = Constants.groundWidth * Constants.islandWidth;
		
		
		
		
	}
	
	
	
	void FixedUpdate () {
		
		if (GameControl.instance.getPlayerTransform().position.x > endOfLand) {
			float diff = transform.position.x - GameControl.instance.getPlayerTransform().position.x;
			if (diff < -(seaHorizontalLength * seaTiles)) {
				transform.Translate(new Vector3(seaHorizontalLength * seaTiles * 2, 0, 0));
			} else if (diff > (seaHorizontalLength * seaTiles)) {
				transform.Translate(new Vector3(-seaHorizontalLength * seaTiles * 2, 0, 0));
			}
		}
		
	}
}
