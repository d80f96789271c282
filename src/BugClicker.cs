/*
 * Lets the player pick the red or blue team, saves the choice in PlayerPrefs, and then each
 * accepted button press posts one coin to that team's server script and refreshes the scores shown
 * for both teams. Both scores are fetched as plain text when the object is enabled, and again
 * every 15 seconds from Update. A press starts a 5 second cooldown: _rate is set and _time counts
 * down in Update, and when it reaches zero the button animator's "sKilled" flag is cleared.
 * Presses during the cooldown only play a delay animation. After a successful post, the upload
 * coroutine reloads its own team's score, while KILL_SPIDER fetches the other team's score
 * straight away.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class BugClicker : MonoBehaviour
{
    private const string URI_RED = "http://scoreboard.example/GD/RedBoard.txt";
    private const string URI_BLUE = "http://scoreboard.example/GD/BlueBoard.txt";
    private const string SecretCode = "YOUR_TOKEN_HERE";

    public Text RedScore;
    public Text BlueScore;
    /// <summary>
    /// True during the cooldown after a press; the button animator's "sKilled" bool mirrors it.
    /// </summary>
    bool _rate;
    /// <summary>
    /// Seconds of cooldown left; Update counts it down.
    /// </summary>
    float _time;
    /// <summary>
    /// Seconds since the last periodic score reload; it resets to 0 at 15.
    /// </summary>
    float _LoadRate;
    public GameObject button;
    public GameObject delayObj;
    public Image SpiderCOLOR;
    public GameObject AlliesSelectScreen, BodyScreen;
    /// <summary>
    /// Stays empty until a team is loaded or chosen; an empty value matches neither team, so a
    /// press then uploads nothing.
    /// </summary>
    string ALLIES = string.Empty;

    void OnEnable()
    {
        // With no saved team, the selection screen is shown instead of the body, and SelectAllies
        // fills ALLIES later.
        if (!PlayerPrefs.HasKey("Allies"))
        {
            AlliesSelectScreen.SetActive(true);
            BodyScreen.SetActive(false);
        }
        else ALLIES = PlayerPrefs.GetString("Allies");

        if (ALLIES == "RED") SpiderCOLOR.color = new Color32(220, 0, 0, 255);
        else if (ALLIES == "BLUE") SpiderCOLOR.color = new Color32(0, 0, 220, 255);
        RedScore.text = "Loading Score...";
        BlueScore.text = "Loading Score...";
        StartCoroutine(LoadRed());
        StartCoroutine(LoadBlue());

        // Matches the button animation to the cooldown flag, which keeps its value across disable
        // and enable.
        if (!_rate) button.GetComponent<Animator>().SetBool("sKilled", false);
        else button.GetComponent<Animator>().SetBool("sKilled", true);
        // Restarts the 15 second reload timer, since both scores were just requested.
        _LoadRate = 0;
    }

    public void KILL_SPIDER(int _x)
    {
        if (!_rate)
        {
            _rate = true;
            // For example, a press at time t blocks further uploads until Update has subtracted 5
            // seconds of frame time.
            _time = 5;

            // The own team's score is reloaded by the upload once it succeeds; the other team's
            // score is fetched in parallel now.
            if (ALLIES == "RED")
            {
                StartCoroutine(UploadRed());
                StartCoroutine(LoadBlue());
            }
            else if (ALLIES == "BLUE")
            {
                StartCoroutine(UploadBlue());
                StartCoroutine(LoadRed());
            }
            button.GetComponent<Animator>().SetBool("sKilled", true);
        }
        else delayObj.GetComponent<Animator>().SetTrigger("sDelay");
    }

    void Update()
    {
        if (_time > 0)
        {
            _time -= Time.deltaTime;
        }
        else
        {
            // Clamps any overshoot below zero, and clears the flag only once because _rate is
            // reset here.
            _time = 0;
            if (_rate)
            {
                _rate = false;
                button.GetComponent<Animator>().SetBool("sKilled", false);
            }          
        }

        _LoadRate += Time.deltaTime;
        // At 60 frames per second this fires about every 900 frames.
        if (_LoadRate >= 15)
        {
            _LoadRate = 0;
            StartCoroutine(LoadRed());
            StartCoroutine(LoadBlue());
        }
    }

    IEnumerator UploadRed()
    {
        WWWForm form = new WWWForm();
        form.AddField("token", SecretCode);
        // Sends the fixed token and a coins field of 1 for each press.
        form.AddField("coins", 1);

        var www = UnityWebRequest.Post("http://scoreboard.example/GD/RED.php", form);
        yield return www.SendWebRequest();

        // A failed post puts the error text in place of the red score; otherwise the red board is
        // reloaded to show the new total.
        if (www.isNetworkError || www.isHttpError)
        {
            RedScore.text = "Connection error, please try later!";
        }
        else
        {
            StartCoroutine(LoadRed());
        }
        // Disposed by hand after the send completes, because the request is not wrapped in a using
        // block.
        www.Dispose();
    }

    IEnumerator LoadRed()
    {
        // The using block disposes the request after the coroutine resumes and has read the
        // response.
        using (UnityWebRequest webRequest = UnityWebRequest.Get(URI_RED))
        {
            
            yield return webRequest.SendWebRequest();
            // An HTTP error page is not a score, so it shows the error too.
            if (webRequest.isNetworkError || webRequest.isHttpError)
            {
                RedScore.text = "Connection error, please try later!";
            }
            else
            {
                // The server's text is shown exactly as received, with no parsing.
                RedScore.text = webRequest.downloadHandler.text;
            }
        }
    }

    IEnumerator UploadBlue()
    {
        WWWForm form = new WWWForm();
        form.AddField("token", SecretCode);
        form.AddField("coins", 1);

        var www = UnityWebRequest.Post("http://scoreboard.example/GD/BLUE.php", form);
        yield return www.SendWebRequest();

        if (www.isNetworkError || www.isHttpError)
        {
            // Same flow as UploadRed, but for the blue board and label.
            BlueScore.text = "Connection error, please try later!";
        }
        else
        {
            StartCoroutine(LoadBlue());
        }
        www.Dispose();
    }

    IEnumerator LoadBlue()
    {
        using (UnityWebRequest webRequest = UnityWebRequest.Get(URI_BLUE))
        {
            
            yield return webRequest.SendWebRequest();
            if (webRequest.isNetworkError || webRequest.isHttpError)
            {
                BlueScore.text = "Connection error, please try later!";
            }
            else
            {
                BlueScore.text = webRequest.downloadHandler.text;
            }
        }
    }

    /// <summary>
    /// An argument of 0 picks red and 1 picks blue; any other value saves nothing but still closes
    /// the selection screen.
    /// </summary>
    public void SelectAllies(int _allies)
    {
        if (_allies == 0)
        {
            PlayerPrefs.SetString("Allies", "RED");
            ALLIES = "RED";
            SpiderCOLOR.color = new Color32(220, 0, 0, 255);
        }
        else if (_allies == 1)
        {
            PlayerPrefs.SetString("Allies", "BLUE");
            ALLIES = "BLUE";
            SpiderCOLOR.color = new Color32(0, 0, 220, 255);
        }
        AlliesSelectScreen.SetActive(false);
        BodyScreen.SetActive(true);
    }
}
