/*
 * Handles menu and in-game screens. Open methods activate a screen, and close methods fire that
 * screen's Animator tClose trigger. Pause toggles the pause screen together with cursor lock and
 * the controller's isPaused flag. Cancel only opens the pause; closing happens when Pause is
 * called again while the screen is active.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour
{
    public GameObject SettingsScreen;
    public GameObject TwitchScreen;
    public GameObject CreditsScreen;
    public GameObject PauseScreen;

    public Controller controller;

    public GameObject SaveAndExitObject;
    public GameObject SaveAndExitPlayer;
    public string _sceneName;

    public void LoadNextScene()
    {
        FindObjectOfType<LevelLoader>().LoadSceneByTime(_sceneName);
    }

    public void SEttingsScreenOpen()
    {
        SettingsScreen.SetActive(true);
    }

    public void SettingsScreenClose()
    {
        SettingsScreen.GetComponent<Animator>().SetTrigger("tClose");
    }

    public void TwitchScreenOpen()
    {
        TwitchScreen.SetActive(true);
    }

    public void TwitchScreenClose()
    {
        TwitchScreen.GetComponent<Animator>().SetTrigger("tClose");
    }

    public void CreditsScreenOpen()
    {
        CreditsScreen.SetActive(true);
    }

    public void CreditsScreenClose()
    {
        CreditsScreen.GetComponent<Animator>().SetTrigger("tClose");
    }

    public void QuitGame()
    {
        Application.Quit();
    }


    void Update()
    {
        if (Input.GetButtonDown("Cancel") && PauseScreen.activeSelf == false)
        {
            Pause();
        }
    }

    public void SaveGameAndGoMenu() {
        SaveAndExitPlayer.SendMessage("Save");
        // Order matters here. The player saves through SendMessage first, then PlayerPrefs.Save
        // writes the prefs to disk, and only then does the menu scene start loading after the load
        // screen delay.
        PlayerPrefs.Save();
        SaveAndExitObject.SendMessage("LoadSceneByTime", "menu");
    }

    public void Pause() {
        if (controller) {
            if (PauseScreen.activeSelf == true)
            {
                PauseScreen.GetComponent<Animator>().SetTrigger("xClose");
                Cursor.visible = false;
                Cursor.lockState = CursorLockMode.Locked;
                controller.isPaused = false;
            } 
            else if (controller.enabled)
            {
                // This is reached only while the controller component is enabled, so the pause
                // does not open while player control is switched off.
                PauseScreen.SetActive(true);
                controller.isPaused = true;
                Cursor.visible = true;
                Cursor.lockState = CursorLockMode.None;
            }
        }
    }

    /*
        Menu Shit
	*/
}
