/*
 * Runs the game's ending. On enable it hides the listed apps, switches to the end camera, disables
 * player control and parks the lotto app at a fixed spot. ActivateBoxScreen plays the end music,
 * shows the captions after two seconds and starts a hold-to-exit watcher, and NextCaption steps
 * through the captions. Passing the last caption or holding E for five seconds clears the saved
 * progress and reloads the init scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ENDING : MonoBehaviour
{
    public GameObject BoxScreen;
    public AudioSource aSource;
    public AudioClip ClickSnd;
    public AudioClip EndSong;
    public AudioClip EndSong2;
    public GameObject Captions;
    public Transform[] captions;
    private int currentCaption;
    public GameObject EndCamera;
    public GameObject PlayerCamera;
    public Controller controller;
    public EnterExit enterExit;
    public Transform LottoApp;
    public Transform LottoPos;

    public AudioSource PCsource;

    public cameraPC camPC;

    public GameObject[] APPsForDisable;

    private float HoldTime;

    private void OnEnable()
    {
        for (int i = 0; i < APPsForDisable.Length; i++)
        {
            APPsForDisable[i].SetActive(false);
        }

        camPC.SendMessage("SetState");//SetState
        PlayerCamera.SetActive(false);
        EndCamera.SetActive(true);
        controller.enabled = false;
        enterExit.enabled = false;
        LottoApp.position = LottoPos.position;
        // The app is moved first and then parented, so it stays on LottoPos if that transform
        // moves.
        LottoApp.SetParent(LottoPos);
    }

    public void ActivateBoxScreen()
    {
        // Silences the PC audio source, and nothing here raises its volume again.
        PCsource.volume = 0;

        BoxScreen.SetActive(true);
        aSource.PlayOneShot(ClickSnd, 0.9f);
        aSource.PlayOneShot(EndSong, 0.2f);
        Invoke("ShowCaptions", 2f);
        StartCoroutine(HoldExit());
        StartCoroutine(WaitSong());
    }

    public void ShowCaptions()
    {
        Captions.SetActive(true);
    }

    /// <summary>
    /// currentCaption starts at 0, so the first call shows captions[1]. With 3 captions, the third
    /// call restarts the game.
    /// </summary>
    public void NextCaption()
    {
        for (int i = 0; i < captions.Length; i++)
        {
            captions[i].gameObject.SetActive(false);
        }
        currentCaption += 1;
        if (currentCaption >= captions.Length)
        {
            EndRestartGame();
        }
        else
        {
            captions[currentCaption].gameObject.SetActive(true);
        }
    }

    System.Collections.IEnumerator HoldExit()
    {
        while (true)
        {
            if (Input.GetButton("E"))
            {
                // Only a continuous hold counts, because releasing E resets the timer.
                HoldTime += Time.deltaTime;
                if (HoldTime >= 5)
                {
                    HoldTime = 0;
                    EndRestartGame();
                }
            }
            else
            {
                HoldTime = 0;
            }
            yield return null;
        }
    }

    System.Collections.IEnumerator WaitSong()
    {
        // isPlaying stays true while any one-shot clip on this source is sounding. The loop polls
        // about every quarter second until they end, then plays the second song.
        while (aSource.isPlaying)
        {
            yield return new WaitForSeconds(0.25f);
            yield return null;
        }
        aSource.PlayOneShot(EndSong2, 0.15f);
    }

    private void EndRestartGame()
    {
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
        // Reset episode...
        PlayerPrefs.DeleteKey("Events");
        PlayerPrefs.DeleteKey("ControllerPosX");
        PlayerPrefs.DeleteKey("ControllerPosY");
        PlayerPrefs.DeleteKey("ControllerPosZ");
        // Load scene...
        SceneManager.LoadScene("init");
    }
}
