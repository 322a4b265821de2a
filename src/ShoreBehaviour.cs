using UnityEngine;

public class ShoreBehaviour : MonoBehaviour {

	public int whichShore;

	// Use this for initialization
	void Start () {
		Vector3 newPos = new Vector3();
		// Shore 0 sits at the right edge of land, shore 1 at the left; any other value leaves it
		// at the origin.
		if (whichShore == 0) {
			newPos = new Vector3(Constants.groundWidth * Constants.islandWidth, -0.81f, 0);
		}
		if (whichShore == 1) {
			newPos = new Vector3(-Constants.groundWidth * Constants.islandWidth, -0.81f, 0);
		}
		transform.position = newPos;

	}
	
	// Update is called once per frame
	void Update () {
		
		}
}
