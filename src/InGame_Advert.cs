/*
 * Shows an advert image. Play Now opens the advert link and moves to level selection after 0.3
 * seconds, while Try Later goes there at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InGame_Advert : MonoBehaviour {

	public GameObject advertisementImage;

	void Start () {
		advertisementImage.SetActive (true);
	}

	public void advertisement_PlayNow(){
		AGameUtils.advertisement_URL_Open ();
		StartCoroutine (next_scene(0.3f));
	}

	public void advertisement_TryLater(){
		Application.LoadLevel ("LevelSelectionScene");
	}
	IEnumerator next_scene(float time)
	{
		yield return new WaitForSeconds(time);
		Application.LoadLevel("LevelSelectionScene");
	}


}
