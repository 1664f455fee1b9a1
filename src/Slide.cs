using UnityEngine;

/// <summary>
/// The cage door. GameplayController2 opens it (the first click) and finishes the loading once the
/// player's click shuts it (timesclick 2).
/// </summary>
public class Slide : MonoBehaviour
{
	public static bool open;
	public static bool close;
	public static int timesclick;
	public Vector3 openOffset = new Vector3(0, 3, 0);
	public float speed = 5f;
	private Vector3 closedPosition;

	void Start(){
		// These are static and outlive the scene, so they are cleared as LevelStatus clears its flags.
		open = false;
		close = false;
		timesclick = 0;
		closedPosition = this.transform.position;
	}

	void Update(){
		// Slides to the open position while open, back to where it started once shut.
		Vector3 target = open ? closedPosition + openOffset : closedPosition;
		this.transform.position += Vector3.ClampMagnitude(target - this.transform.position, speed * Time.deltaTime);
	}

	public void click(){
		timesclick++;
		close = true;
		open = false;
	}
}
