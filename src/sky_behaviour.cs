/*
 * Each physics step, unless the game is paused, moves the sky up or down by a fifth of the
 * player's vertical velocity and keeps its x on the player.
 */
using UnityEngine;

public class sky_behaviour : MonoBehaviour {

	float xSpeedFactor;
	float ySpeedFactor;
	

	// Use this for initialization
	void Awake () {
		ySpeedFactor = 0.2f;
		
		
		
		
		
	}

	void FixedUpdate() {

		if (GameControl.instance.getIsGamePaused()) {
			return;
		}
		
		float ySpeed = GameControl.instance.getPlayerVelocity().y;
		
		// Not scaled by time; e.g. velocity 5 moves 1 unit per step.
		transform.Translate(new Vector3(0, ySpeed * ySpeedFactor, 0));
		
		
		
		Vector3 playerPosition = GameControl.instance.getPlayerTransform().position;
		Vector3 skyPosition = transform.position;
		
		transform.position = new Vector3(playerPosition.x, skyPosition.y, 0);
	}
}
