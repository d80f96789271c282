using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;

/// <summary>
/// Plays local .wav and .ogg files from the Music folder beside the working directory through the
/// shared audio source tagged "MainSound".
/// </summary>
public class MusicApp : MonoBehaviour
{
    private AudioSource aSource;
    public AudioClip Clip;
    private Coroutine autoPlay;

    private bool Pause = true;

    private int state;
    private int _fullLengh;
    private int playTime;
    private int second;
    private int minutes;

    private string _path;

    public Text CurrentTime;
    public Text CurrentTitle;
    public Text TrackLengh;

    public GameObject PlayObject;
    public GameObject PauseObject;
    public GameObject MusicAppIcon;

    public List<string> Files = new List<string>();

    public List<AudioClip> Clips = new List<AudioClip>();

    public Animator danceAnimator;

    void Start()
    {
        aSource = GameObject.FindGameObjectWithTag("MainSound").GetComponent<AudioSource>();
        GetMusic();
    }

    void GetMusic()
    {
        _path = Directory.GetCurrentDirectory() + "/Music";
        // A missing Music folder counts as an empty one.
        string[] gottenFiles = Directory.Exists(_path) ? Directory.GetFiles(_path) : new string[0];

        // With no files at all, or none that plays, the app icon is hidden, so play is never
        // reached with an empty clip list.
        if (gottenFiles.Length == 0)
        {
            MusicAppIcon.SetActive(false);
            return;
        }
        // Files and Clips are appended together, so index i of one always matches index i of the
        // other.
        for (int i = 0; i < gottenFiles.Length; i++)
        {
            if (gottenFiles[i].EndsWith(".wav"))
            {
                Files.Add(gottenFiles[i]);
                Clips.Add(new WWW("file://" + gottenFiles[i]).GetAudioClip(false, true, AudioType.WAV));
            }

            if (gottenFiles[i].EndsWith(".ogg"))
            {
                Files.Add(gottenFiles[i]);
                Clips.Add(new WWW("file://" + gottenFiles[i]).GetAudioClip(false, true, AudioType.OGGVORBIS));
            }
        }

        if (Clips.Count == 0) { MusicAppIcon.SetActive(false); }
    }

    public void PlaySong(int _listIndex)
    {
        Clip = Clips[_listIndex];
        aSource.clip = Clip;
        aSource.Play();
        Pause = false;
        // Only the newest track's AutoPlay may advance, so a finished track steps once.
        if (autoPlay != null) StopCoroutine(autoPlay);
        autoPlay = StartCoroutine(AutoPlay());
        PlayObject.SetActive(false);
        PauseObject.SetActive(true);
        // Length comes from Clips[state], not the requested index; the two agree only because
        // every caller passes state.
        _fullLengh = (int)Clips[state].length;
        StartCoroutine(Refresh());
        SetName();
    }

    void SetName()
    {
        TrackLengh.text = state + " / " + (Clips.Count - 1);
        // Strips the folder prefix joined with the platform's path separator.
        string _final = Files[state].Replace(_path + Path.DirectorySeparatorChar, string.Empty);

        if (_final.Contains(".ogg")) { CurrentTitle.text = _final.Replace(".ogg", string.Empty); }
        else if (_final.Contains(".wav")) { CurrentTitle.text = _final.Replace(".wav", string.Empty); }

        // A 125-second track shows as "2:05"; minutes wrap at 60, so longer tracks lose the hours.
        CurrentTime.text = minutes + ":" + second.ToString("D2") + " / " + _fullLengh / 60 % 60 + ":" + (_fullLengh % 60).ToString("D2");

    }

    public void PlayPause(int _x)
    {
        // When nothing is playing or paused (first press, or after the track ended), this
        // restarts the current track instead of toggling; a paused track keeps its time.
        if (!aSource.isPlaying && aSource.time == 0)
        {
            PlayNextSong(0);
            danceAnimator.SetBool("isDance", true);
        }

        else
        {
            // Pause is flipped before pausing the source so AutoPlay sees it set and does not skip
            // ahead.
            Pause = !Pause;
            if (Pause)
            {
                aSource.Pause();
                PlayObject.SetActive(true);
                PauseObject.SetActive(false);
                danceAnimator.SetBool("isDance", false);
            }
            else
            {
                aSource.Play();
                if (autoPlay != null) StopCoroutine(autoPlay);
                autoPlay = StartCoroutine(AutoPlay());
                PlayObject.SetActive(false);
                PauseObject.SetActive(true);
                danceAnimator.SetBool("isDance", true);
            }
        }
    }


    public void PlayNextSong(int _state)
    {
        aSource.Stop();
        state += _state;

        // Wraps around both ends: stepping past the last clip goes to 0, before 0 goes to the
        // last.
        if (state >= Clips.Count) { state = 0; }

        else if (state < 0) { state = Clips.Count - 1; }

        PlaySong(state);
        danceAnimator.SetBool("isDance", true);
    }

    IEnumerator AutoPlay()
    {
        // Stop and Pause also end isPlaying, so advancing is gated on Pause rather than on the
        // track finishing.
        yield return new WaitWhile(() => aSource.isPlaying);
        if (!Pause) PlayNextSong(1);
    }

    /// <summary>
    /// Reschedules itself every 0.3 s until StopAllCoroutines; each PlaySong starts another loop
    /// alongside any already running.
    /// </summary>
    IEnumerator Refresh()
    {
        TrackLengh.text = state + " / " + (Clips.Count - 1);
        if (aSource && aSource.isPlaying)
        {
            playTime = (int)aSource.time;
            second = playTime % 60;
            minutes = playTime / 60 % 60;
            CurrentTime.text = minutes + ":" + second.ToString("D2") + " / " + _fullLengh / 60 % 60 + ":" + (_fullLengh % 60).ToString("D2");
        }
        yield return new WaitForSeconds(0.3f);
        StartCoroutine(Refresh());
    }

    public void EnableApp()
    {
        SetName();
    }

    public void DisableApp()
    {
        PlayObject.SetActive(true);
        PauseObject.SetActive(false);
        aSource.Stop();
        StopAllCoroutines();
        danceAnimator.SetBool("isDance", false);
    }

    public void AddMusicFolderOpen(int x)
    {
        Application.OpenURL(_path);
    }
}
