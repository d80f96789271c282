/*
 * Shows a random headline with a voice clip at a fixed rhythm while a news loop runs. Start picks
 * the headline language once from LangManager's status. StartNews launches the TalkNEWS coroutine,
 * and StopNEWS clears the active flag that the loop checks on each pass. On every tenth pass the
 * loop calls NEWSES, which plays the clip, turns on the news screen and writes one of twenty
 * headlines in the chosen language.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Runtime.InteropServices;

public class NEWS : MonoBehaviour
{
    public GameObject NewsScreen;

    public Text NewsTEXT;

    /// <summary>
    /// Set only in Start: status 0 gives "En" and 1 gives "Rus". Any other status leaves it null,
    /// and NEWSES then plays the clip and shows the screen but leaves the text as it was.
    /// </summary>
    string _language;

    /// <summary>
    /// TalkNEWS reads this at the top of each pass, so clearing it ends the loop only after the
    /// current wait finishes, not at once.
    /// </summary>
    bool active;

    /// <summary>
    /// Counts loop passes toward the next headline. StartNews does not reset it, so a restarted
    /// loop carries on from the count it stopped at.
    /// </summary>
    int newsCount;

    public AudioSource aSource;
    public AudioClip voice;

    void Start()
    {
        if (FindObjectOfType<LangManager>().Lang_status == 0)
        {
            _language = "En";
        }else if (FindObjectOfType<LangManager>().Lang_status == 1)
        {
            _language = "Rus";
        }
    }

    public void StartNews(){
        active = true;
        // Ends any loop still running, so a stop and a quick start leave only one.
        StopAllCoroutines();
        StartCoroutine(TalkNEWS());
    }

    /// <summary>
    /// Each pass counts up and then waits 3 seconds plus one frame. From a zero count, the tenth
    /// pass, about 27 seconds after starting, resets the count and shows a headline. Every later
    /// headline comes about 30 seconds after the one before.
    /// </summary>
    IEnumerator TalkNEWS(){

        while(active){

            newsCount++;

            if (newsCount >= 10){
                newsCount = 0;
                // The int overload of Random.Range excludes the upper bound, so values run from 0
                // to 19, and 19 is the only value that reaches the final else branch in each
                // language.
                int _rnd = UnityEngine.Random.Range(0, 20);
                NEWSES(_rnd);
            }

            yield return new WaitForSeconds(3f);
            // This extra frame adds to the 3-second wait, so each pass lasts slightly over 3
            // seconds.
            yield return null;
        }
    }

    public void StopNEWS()
    {
        active = false;
    }

    void NEWSES(int _rnd)
    {
        // The clip and the screen are handled before the language check, so they happen on every
        // call whatever the language.
        aSource.PlayOneShot(voice, 0.85f);

        NewsScreen.SetActive(true);

        // Indexes 0 to 18 each have their own branch, and any other index, including 19, takes the
        // final else.
        if (_language == "Rus"){
            if (_rnd == 0)
            {
                NewsTEXT.text = "В сети нашли пароль 2089";
            }
            else if (_rnd == 1)
            {
                NewsTEXT.text = "В сеть утекла возможная дата выхода Куберпунка 2079";
            }
            else if (_rnd == 2)
            {
                NewsTEXT.text = "Самый противоречивый стрим года";
            }
            else if (_rnd == 3)
            {
                NewsTEXT.text = "Вышел трейлер нового фильма про Пиво";
            }
            else if (_rnd == 4)
            {
                NewsTEXT.text = "Завтра выйдет новый РП проект";
            }
            else if (_rnd == 5)
            {
                NewsTEXT.text = "В зоне 51 нашли странные цифры - 5.84";
            }
            else if (_rnd == 6)
            {
                NewsTEXT.text = "Бородач провалил челлендж в кубах";
            }
            else if (_rnd == 7)
            {
                NewsTEXT.text = "Лепрекон анонсировал Hepega 2.0";
            }
            else if (_rnd == 8)
            {
                NewsTEXT.text = "В битве за честь, победил Альянс";
            }
            else if (_rnd == 9)
            {
                NewsTEXT.text = "Говорящий рот прилег отдохнуть";
            }
            else if (_rnd == 10)
            {
                NewsTEXT.text = "Гений показал палец";
            }
            else if (_rnd == 11)
            {
                NewsTEXT.text = "Микроапп показала новые очки ВР";
            }
            else if (_rnd == 12)
            {
                NewsTEXT.text = "Игрок в кубы стал миллионером";
            }
            else if (_rnd == 13)
            {
                NewsTEXT.text = "Царь покидает страну";
            }
            else if (_rnd == 14)
            {
                NewsTEXT.text = "Робот убежал от хозяина";
            }
            else if (_rnd== 15)
            {
                NewsTEXT.text = "Скоро релиз новой версии Portable RedNBlue";
            }
            else if (_rnd == 16)
            {
                NewsTEXT.text = "DFN провела опрос, в котором почти каждый второй смотрит аниме.";
            }
            else if (_rnd == 17)
            {
                NewsTEXT.text = "24 ноября на DFN пройдет Инди Гейм Джем!";
            }
            else if (_rnd == 18)
            {
                NewsTEXT.text = "У геймера украли орка";
            }
            else
            {
                NewsTEXT.text = "В Fortunight стартовал новый сезон!";
            }
        }else if(_language=="En"){

            if (_rnd == 0)
            {
                NewsTEXT.text = "The network revealed the password 2089";
            }
            else if (_rnd == 1)
            {
                NewsTEXT.text = "The network leaked the possible release date CuberPunk 2079";
            }
            else if (_rnd == 2)
            {
                NewsTEXT.text = "The most controversial stream of the year";
            }
            else if (_rnd == 3)
            {
                NewsTEXT.text = "Released new trailer about Beer";
            }
            else if (_rnd == 4)
            {
                NewsTEXT.text = "Tomorrow will released a new RP project";
            }
            else if (_rnd == 5)
            {
                NewsTEXT.text = "In area 51 found strange numbers - 5.84";
            }
            else if (_rnd == 6)
            {
                NewsTEXT.text = "The bearded man failed the challenge in cubes";
            }
            else if (_rnd == 7)
            {
                NewsTEXT.text = "The leprechaun announced Hepega 2.0";
            }
            else if (_rnd == 8)
            {
                NewsTEXT.text = "In battle for honor, won Alliance";
            }
            else if (_rnd == 9)
            {
                NewsTEXT.text = "Useless mouth lay down to rest";
            }
            else if (_rnd == 10)
            {
                NewsTEXT.text = "Genius showed the finger";
            }
            else if (_rnd == 11)
            {
                NewsTEXT.text = "Microapp showed new VR glasses";
            }
            else if (_rnd == 12)
            {
                NewsTEXT.text = "Cube player become a millionaire";
            }
            else if (_rnd == 13)
            {
                NewsTEXT.text = "The King leaves the country";
            }
            else if (_rnd == 14)
            {
                NewsTEXT.text = "The robot escaped from the owner";
            }
            else if (_rnd == 15)
            {
                NewsTEXT.text = "Soon the release of the new version Portable red & blue";
            }
            else if (_rnd == 16)
            {
                NewsTEXT.text = "DFN conducted a survey, who watch anime.";
            }
            else if (_rnd == 17)
            {
                NewsTEXT.text = "November 24 at DFN will be Indie Game Jam!";
            }
            else if (_rnd == 18)
            {
                NewsTEXT.text = "At the gamer stole Orc";
            }
            else
            {
                NewsTEXT.text = "Fortunight tomorrow out new season";
            }
        }

    }
}
