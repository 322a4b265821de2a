using UnityEngine;

public class TreeScript : MonoBehaviour {

	int damage;

	// Use this for initialization
	void Start () {

		//zero damage
		damage = 0;

		//randomly flip left/right
		if (Random.Range(0, 2) == 1) {
			Vector3 newTreeScale = transform.localScale;
			newTreeScale.x *= -1;
			transform.localScale = newTreeScale;
		}
	}
	
	void OnTriggerEnter2D(Collider2D collision) {

		//only care about bullets

		if (collision.gameObject.tag.Contains("Bullet")) {

			// Any tag containing "Bullet" damages the tree, but only player bullets score.
			damage += 1;

			if (collision.gameObject.tag == "Player Bullet") {
				//score for bullet hit

				GameControl.instance.changeScore(Constants.scoreList["bulletHit"]);
			}



			//if damage exceeds threshold, kill tree and play explosion
			if (damage >= Constants.damageList["tree"]) {
				// Damage keeps counting after the threshold, so later hits in the same frame may
				// kill again.
				killTree();

				//score for killing tree
				if (collision.gameObject.tag == "Player Bullet") {
					GameControl.instance.changeScore(Constants.scoreList["treeScore"]);
				}


			}
		}




		// Bombs kill in one hit regardless of damage, and are deactivated so they do not travel
		// on.
		if (collision.gameObject.tag == "Player Bomb" ||
		    collision.gameObject.tag == "Enemy Bomb" ||
		    collision.gameObject.tag == "Friendly Bomb") {

			//any bomb kills tree
			//no bomb damage

			killTree();
			//kill bomb
			collision.gameObject.SetActive(false);

			//score for killing tree
			if (collision.gameObject.tag == "Player Bomb") {
				GameControl.instance.changeScore(Constants.scoreList["treeScore"]);
			}

		} 
	}







void killTree() {

		//explosion
		GameObject smallExplosion = ObjectPool.instance.GetPooledSmallExplosion();
		// The pool may return null when empty; the tree is still removed without an explosion.
		if (smallExplosion != null) {
			smallExplosion.transform.position = transform.position;
			smallExplosion.SetActive(true);

		}

		gameObject.SetActive(false);
}



}
