/*
 * Records whether this object overlaps the front and rear stop triggers in two static flags that
 * GameplayController2 reads. It also caches the current level's Objectives2 component.
 */
using UnityEngine;

public class LevelStatus : MonoBehaviour
{
	private int level_no;
	public GameObject levels;
	private Objectives2 myObjectives;

	public	static bool isFrontColliderTriggered;
	public	static bool isRearColliderTriggered;

	void Start(){
		isFrontColliderTriggered = false;
		isRearColliderTriggered = false;

		level_no = PlayerPrefs.GetInt ("LevelID");
		myObjectives = levels.transform.GetChild (level_no-1).GetChild (1).gameObject.GetComponent<Objectives2> ();
	}

	/// <summary>
	/// Stay sets the flag again on every physics step while the overlap lasts, and Exit clears it.
	/// </summary>
	void OnTriggerStay(Collider other)		
	{
		if(other.tag == "StopFrontCollider"){
			isFrontColliderTriggered = true;
		}
		if(other.tag == "StopRearCollider"){
			isRearColliderTriggered = true;
		}
	}


	void OnTriggerExit(Collider other)	
	{
		if(other.tag == "StopFrontCollider"){
			isFrontColliderTriggered = false;
		}
		if(other.tag == "StopRearCollider"){
			isRearColliderTriggered = false;
		}
	}
}
