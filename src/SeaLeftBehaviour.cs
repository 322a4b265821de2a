/*
 * Keeps a sea tile wrapping around the player once the player is left of the left shore, so a few
 * tiles can fill an endless sea.
 */
using UnityEngine;

public class SeaLeftBehaviour : MonoBehaviour {

	float seaTiles;
	BoxCollider2D seaCollider;
	float seaHorizontalLength;
	float endOfLand;




	void Awake () {

		seaCollider = GetComponent<BoxCollider2D>();
		seaHorizontalLength = seaCollider.size.x / 2;
		seaTiles = 5;

		endOfLand = Constants.groundWidth * Constants.islandWidth;



		
	}
	


	void FixedUpdate () {

		if (GameControl.instance.getPlayerTransform().position.x < -endOfLand) {
			float diff = transform.position.x - GameControl.instance.getPlayerTransform().position.x;
			// Drift limit is five half-widths; e.g. size.x 4 gives a limit of 10 and a jump of 20.
			if (diff < -(seaHorizontalLength * seaTiles)) {
				transform.Translate(new Vector3(seaHorizontalLength * seaTiles * 2, 0, 0));
			} else if (diff > (seaHorizontalLength * seaTiles)) {
				transform.Translate(new Vector3(-seaHorizontalLength * seaTiles * 2, 0, 0));
			}
		}
		
	}
}
