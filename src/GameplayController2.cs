/*
 * Runs one level of the parking game. It enables the chosen level object and shows the animal
 * camera while a cage door opens, then switches back to the main camera and controls once the door
 * has closed. While both stop colliders report contact, a parking bar drains over about waitTime
 * seconds. When the bar reaches zero, the player's body is frozen and the game-over scene loads
 * with a level-complete result. Collider state comes from LevelStatus statics, and the door is
 * driven through Slide's static open, close and timesclick fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameplayController2 : MonoBehaviour
{
    int levelno;
    LevelStatus levelStatusObject;
    public Slider timeSlider;
    public Image parkingImage;
    public static bool parkingImagebool = false;
    public GameObject control_panel;
    public GameObject Text_for_nextParking;
    public GameObject levels;
    public float waitTime= 10f;
    public static bool isSliderLoading;
    public float[] startTime;
    float timeRemaining;
    float percent;
    public TimerPerLevel time_counter;
    private GameObject vehicle_selected;
    public static int crashes; 

    void Start () 
    {
        levelno = PlayerPrefs.GetInt ("LevelID");
        // LevelID is 1-based while child indices start at 0, so level 3 enables the third child; a
        // LevelID of 0 gives index -1 and GetChild throws.
        levels.transform.GetChild (levelno - 1).gameObject.SetActive (true);

        if (LevelStatus.isFrontColliderTriggered == false && LevelStatus.isRearColliderTriggered == false)
        {
            parkingImage.gameObject.SetActive(false);
            Time.timeScale = 1;
        }

        if (PlayerPrefs.GetInt("LevelID") == levelno)
        {
            parkingImagebool = false;
        }
        control_panel.SetActive(false);
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().enabled = false;
        GameObject.FindGameObjectWithTag("cam_animal").GetComponent<Camera>().enabled = true;
        StartCoroutine(open_cage_door(1.2f));
    }

    void decreaseParkingBar()
    {
        // Subtracts a waitTime-th of the frame time per call: with waitTime 10 and deltaTime 0.02,
        // each call removes 0.002. Image clamps fillAmount to 0..1, so the bar lands on exactly 0,
        // which Update tests for.
        parkingImage.fillAmount -= 1/ waitTime * Time.deltaTime; 
    }

    IEnumerator open_cage_door(float time)
    {
        yield return new WaitForSeconds(time);
        Slide.open = true;
        Slide.close = false;
        Slide.timesclick++;
    }
    IEnumerator close_cage_door(float time)
    {
        yield return new WaitForSeconds(time);
        Slide.timesclick = 0;
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().enabled = true;
        GameObject.FindGameObjectWithTag("cam_animal").GetComponent<Camera>().enabled = false;
        control_panel.SetActive(true);
    }
    IEnumerator LevelComplete(float time)
    {
        yield return new WaitForSeconds(time);
        PlayerPrefs.SetString("GameOver", "LevelComplete");
        TimerPerLevel.time_remaining = time_counter.time;
        Application.LoadLevel("GameOverScene");
    }

    void FixedUpdate()
    {
        if ((LevelStatus.isFrontColliderTriggered == true) && (LevelStatus.isRearColliderTriggered == true))
        {
            if ((parkingImagebool == false) && (PlayerPrefs.GetInt("LevelID") == levelno))
            {
                parkingImagebool = true;
                parkingImage.gameObject.SetActive(true);
                // Draining starts after half a second. Leaving the bay does not reset fillAmount,
                // so re-entering resumes from the level it had reached.
                InvokeRepeating("decreaseParkingBar", 0.5f, 0.001f);
            }
        }
        else if (parkingImagebool == true)
        {
            // Leaving the bay stops the drain and hides the bar.
            parkingImagebool = false;
            parkingImage.gameObject.SetActive(false);
            CancelInvoke("decreaseParkingBar");
        }
    }
    void Update()
    {
        // Resetting the counter before starting the coroutine keeps this branch from starting it
        // again on the next frame.
        if ((Slide.close == true) && (Slide.timesclick == 2))
        {
            Slide.timesclick = 0;
            StartCoroutine(close_cage_door(1.2f));
        }
		
        if ((PlayerPrefs.GetInt("LevelID") == levelno) && (parkingImage.fillAmount == 0)) 
        {
            CancelInvoke("decreaseParkingBar");
            
            // A kinematic rigidbody stops physics from moving the car during the delay before the
            // scene loads.
            GameObject.FindGameObjectWithTag("Player").GetComponentInParent<Rigidbody>().isKinematic = true;
            Debug.Log("check level complete");
            StartCoroutine(LevelComplete(.5f));
             
        }
    }
}
