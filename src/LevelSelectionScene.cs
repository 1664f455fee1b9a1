/*
 * Drives the level selection screen, where each level button is a GameObject named by its number
 * and its first child is a lock overlay. On start it makes sure level 1 is unlocked, hides
 * overlays up to UnlockedLevel and preselects that level. Picking an unlocked button stores it as
 * LevelID, highlights its sprite, resets the others and loads the GamePlay scene. A locked button
 * shows lockImage until OK is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionScene : MonoBehaviour
{
    public GameObject loadImage;   // Use these images to show animation before scene loading.
    public GameObject lockImage;  // show when player click on locked level
    public GameObject okBtn;
    public AudioClip clickSound;
    private AudioSource audioSource;

    void Start()
    {
        lockImage.SetActive(false);
        this.audioSource = Camera.main.GetComponent<AudioSource>();
        SetDefaultLevel();
        AdsNetwork.ShowNonIncentiveAd("admob");
    }

    void SetDefaultLevel()
    {
        loadImage.SetActive(false);
        // GetInt returns 0 for a missing key, so a first run starts with level 1 unlocked.
        if (PlayerPrefs.GetInt("UnlockedLevel") == 0)
        {
            PlayerPrefs.SetInt("UnlockedLevel", 1);
        }

        for (int i = 1; i <= PlayerPrefs.GetInt("UnlockedLevel"); i++)   // checking for unlocked level from PlayerPrefs
            GameObject.Find(i.ToString()).transform.GetChild(0).gameObject.SetActive(false);

        PlayerPrefs.SetInt("LevelID", PlayerPrefs.GetInt("UnlockedLevel"));
        // Sprites load from Resources by level number and suffix: _2 marks the selected level and
        // _1 the rest.
        GameObject.Find(PlayerPrefs.GetInt("UnlockedLevel").ToString()).GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/LevelSelection/" + PlayerPrefs.GetInt("UnlockedLevel").ToString() + "_2");
    }

    public void SelectLevel(Button button)
    {
        audioSource.PlayOneShot(clickSound);
        if (GameObject.Find(button.name).transform.GetChild(0).gameObject.activeSelf != true) // checking for locked levels
        {
            PlayerPrefs.SetInt("LevelID", int.Parse(button.name));
            GameObject.Find(button.name).GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/LevelSelection/" + button.name + "_2");

            // Expects buttons named 1 to 8; Find returns null for a missing one, and the sprite
            // assignment then throws.
            for (int i = 1; i <= 8; i++)
            {
                if (i == int.Parse(button.name))
                    continue;
                GameObject.Find(i.ToString()).GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/LevelSelection/" + i.ToString() + "_1");

            }

            // LevelID was just set from a button whose overlay is hidden, so this normally holds
            // and the level loads.
            if (PlayerPrefs.GetInt("LevelID") <= PlayerPrefs.GetInt("UnlockedLevel"))
            {
                OnSelect();
            }
        }
        else
        {
            lockImage.SetActive(true);
        }
    }

    public void OnBack()
    {
        audioSource.PlayOneShot(clickSound);
        Application.LoadLevel("MainMenuScene");
    }

    public void okBtnOnClick()
    {
        audioSource.PlayOneShot(clickSound);
        lockImage.SetActive(false);
    }

    public void OnSelect()
    {
        audioSource.PlayOneShot(clickSound);
        loadImage.SetActive(true);
        Application.LoadLevel("GamePlay");
        AdsNetwork.ShowNonIncentiveAd("chartboost");
    }
        public void app_1_btn(){
        AGameUtils.app_1();
    }
    public void app_2_btn(){
        AGameUtils.app_2();
    }
    public void app_3_btn(){
        AGameUtils.app_3();
    }
    public void app_4_btn(){
        AGameUtils.app_4();
    }
}
