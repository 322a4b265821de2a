/*
 * Counts update calls and elapsed time, recomputes the rate whenever more than a tenth of a second
 * has gathered, and shows it truncated.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSCalc : MonoBehaviour {

	private float lastTimeUpdate;
	
	public UnityEngine.UI.Text FPSlabel;

	private float frameCount;
	private float dt;
	private float fps;
	private float updateRate = 10;

	void FixedUpdate ()
	{
		frameCount++;
		dt += Time.deltaTime;
		if (dt > 1.0/updateRate)
		{
			fps = frameCount / dt ;
			frameCount = 0 ;
			dt -= 1.0f/updateRate ;
		}
		
		FPSlabel.text = "FPS: " + (int)fps;
	}
}
