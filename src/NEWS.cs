using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Runtime.InteropServices;

/// <summary>
/// Shows a random headline from time to time while active, in the language taken from LangManager.
/// </summary>
public class NEWS : MonoBehaviour
{
    public GameObject NewsScreen;

    public Text NewsTEXT;

    string _language;

    bool active;

    int newsCount;

    public AudioSource aSource;
    public AudioClip voice;

    void Start()
    {
        // Only status 0 or 1 sets a language. Any other value leaves _language null, and NEWSES
        // then plays the voice and shows the screen without setting text.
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

    IEnumerator TalkNEWS(){

        while(active){

            // Each pass waits 3 s. The first headline comes at the tenth pass, after nine waits
            // (27 s), and later ones every ten waits (30 s).
            newsCount++;

            if (newsCount >= 10){
                newsCount = 0;
                // The integer Range excludes 20, so values run 0 to 19. Value 19 falls to the
                // final else in each language.
                int _rnd = UnityEngine.Random.Range(0, 20);
                NEWSES(_rnd);
            }

            yield return new WaitForSeconds(3f);
            // Adds one extra frame on top of the 3 s wait.
            yield return null;
        }
    }

    public void StopNEWS()
    {
        // The loop ends at its next check, up to 3 s later. newsCount is kept, so the next start
        // carries on the count.
        active = false;
    }

    void NEWSES(int _rnd)
    {
        aSource.PlayOneShot(voice, 0.85f);

        NewsScreen.SetActive(true);

        if (_language == "Rus"){
            if (_rnd == 0)
            {
                NewsTEXT.text = "В сети нашли пароль 2089".ToString();
            }
            else if (_rnd == 1)
            {
                NewsTEXT.text = "В сеть утекла возможная дата выхода Куберпунка 2079".ToString();
            }
            else if (_rnd == 2)
            {
                NewsTEXT.text = "Самый противоречивый стрим года".ToString();
            }
            else if (_rnd == 3)
            {
                NewsTEXT.text = "Вышел трейлер нового фильма про Пиво".ToString();
            }
            else if (_rnd == 4)
            {
                NewsTEXT.text = "Завтра выйдет новый РП проект".ToString();
            }
            else if (_rnd == 5)
            {
                NewsTEXT.text = "В зоне 51 нашли странные цифры - 5.84".ToString();
            }
            else if (_rnd == 6)
            {
                NewsTEXT.text = "Бородач провалил челлендж в кубах".ToString();
            }
            else if (_rnd == 7)
            {
                NewsTEXT.text = "Лепрекон анонсировал Hepega 2.0".ToString();
            }
            else if (_rnd == 8)
            {
                NewsTEXT.text = "В битве за честь, победил Альянс".ToString();
            }
            else if (_rnd == 9)
            {
                NewsTEXT.text = "Говорящий рот прилег отдохнуть".ToString();
            }
            else if (_rnd == 10)
            {
                NewsTEXT.text = "Гений показал палец".ToString();
            }
            else if (_rnd == 11)
            {
                NewsTEXT.text = "Микроапп показала новые очки ВР".ToString();
            }
            else if (_rnd == 12)
            {
                NewsTEXT.text = "Игрок в кубы стал миллионером".ToString();
            }
            else if (_rnd == 13)
            {
                NewsTEXT.text = "Царь покидает страну".ToString();
            }
            else if (_rnd == 14)
            {
                NewsTEXT.text = "Робот убежал от хозяина".ToString();
            }
            else if (_rnd== 15)
            {
                NewsTEXT.text = "Скоро релиз новой версии Portable RedNBlue".ToString();
            }
            else if (_rnd == 16)
            {
                NewsTEXT.text = "DFN провела опрос, в котором почти каждый второй смотрит аниме.".ToString();
            }
            else if (_rnd == 17)
            {
                NewsTEXT.text = "24 ноября на DFN пройдет Инди Гейм Джем!".ToString();
            }
            else if (_rnd == 18)
            {
                NewsTEXT.text = "У геймера украли орка".ToString();
            }
            else
            {
                NewsTEXT.text = "В Fortunight стартовал новый сезон!".ToString();
            }
        }else if(_language=="En"){

            if (_rnd == 0)
            {
                NewsTEXT.text = "The network revealed the password 2089".ToString();
            }
            else if (_rnd == 1)
            {
                NewsTEXT.text = "The network leaked the possible release date CuberPunk 2079".ToString();
            }
            else if (_rnd == 2)
            {
                NewsTEXT.text = "The most controversial stream of the year".ToString();
            }
            else if (_rnd == 3)
            {
                NewsTEXT.text = "Released new trailer about Beer".ToString();
            }
            else if (_rnd == 4)
            {
                NewsTEXT.text = "Tomorrow will released a new RP project".ToString();
            }
            else if (_rnd == 5)
            {
                NewsTEXT.text = "In area 51 found strange numbers - 5.84".ToString();
            }
            else if (_rnd == 6)
            {
                NewsTEXT.text = "The bearded man failed the challenge in cubes".ToString();
            }
            else if (_rnd == 7)
            {
                NewsTEXT.text = "The leprechaun announced Hepega 2.0".ToString();
            }
            else if (_rnd == 8)
            {
                NewsTEXT.text = "In battle for honor, won Alliance".ToString();
            }
            else if (_rnd == 9)
            {
                NewsTEXT.text = "Useless mouth lay down to rest".ToString();
            }
            else if (_rnd == 10)
            {
                NewsTEXT.text = "Genius showed the finger".ToString();
            }
            else if (_rnd == 11)
            {
                NewsTEXT.text = "Microapp showed new VR glasses".ToString();
            }
            else if (_rnd == 12)
            {
                NewsTEXT.text = "Cube player become a millionaire".ToString();
            }
            else if (_rnd == 13)
            {
                NewsTEXT.text = "The King leaves the country".ToString();
            }
            else if (_rnd == 14)
            {
                NewsTEXT.text = "The robot escaped from the owner".ToString();
            }
            else if (_rnd == 15)
            {
                NewsTEXT.text = "Soon the release of the new version Portable red & blue".ToString();
            }
            else if (_rnd == 16)
            {
                NewsTEXT.text = "DFN conducted a survey, who watch anime.".ToString();
            }
            else if (_rnd == 17)
            {
                NewsTEXT.text = "November 24 at DFN will be Indie Game Jam!".ToString();
            }
            else if (_rnd == 18)
            {
                NewsTEXT.text = "At the gamer stole Orc".ToString();
            }
            else
            {
                NewsTEXT.text = "Fortunight tomorrow out new season".ToString();
            }
        }

    }
}
