using UnityEngine;

public class removeDeadObject : MonoBehaviour {

	/// <summary>
	/// Runs on every activation, so each reuse gets a fresh 5 to 10 second lifetime.
	/// </summary>
	void OnEnable() {
		//env random disable within 5-10 sec
		Invoke("disable", Random.Range(5.0f, 10.0f));
		

	}



	void disable() {
		gameObject.SetActive(false);

	}

	void OnDisable() {
		//a wreck hidden early by a rebuild drops its old timer
		CancelInvoke();
	}

}
