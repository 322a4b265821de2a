/*
 * Follows the player each physics step, keeping the view at height 3.55 or above and at z -10.
 */
using UnityEngine;

public class CameraBehaviour : MonoBehaviour {
	void Start () {
	
	}
	
	void FixedUpdate ()
    {
        float posX = GameControl.instance.getPlayerTransform().position.x;
        float posY = GameControl.instance.getPlayerTransform().position.y;
        if (posY < 3.55f)
        {
            posY = 3.55f;
        }

        transform.position = new Vector3(posX, posY, -10);
	}
}
