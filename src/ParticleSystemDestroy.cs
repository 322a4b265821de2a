using UnityEngine;

/// <summary>
/// Deactivates rather than destroys, so the object can be reused by a pool.
/// </summary>
public class ParticleSystemDestroy : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		
		//remove if dead

		if (!this.gameObject.GetComponent<ParticleSystem>().IsAlive()) {
			destroyObject();
		}
	}

	void destroyObject() {
		gameObject.SetActive(false);
	}

}
