using UnityEngine;

public class TimerPerLevel : MonoBehaviour
{
	public float time;
	/// <summary>
	/// Set by GameplayController2 when the level is complete, for the scene that follows.
	/// </summary>
	public static float time_remaining;

	void Update(){
		// Counts down each frame and stops at 0.
		time -= Time.deltaTime;
		if (time < 0)
			time = 0;
	}
}
