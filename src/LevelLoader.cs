/*
 * Loads a scene by name asynchronously from a coroutine, either at once or after showing the load
 * screen for 1.1 seconds. Each public method only starts its coroutine and returns.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelLoader : MonoBehaviour
{
    public GameObject LoadScreen;

    public void LoadScene(string _name)
    {
        StartCoroutine(LoadAsync(_name));
    }

    IEnumerator LoadAsync(string _name)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(_name);

        while (operation.isDone == false)
        {
            yield return null;
        }
    }

        public void LoadSceneByTime(string _name)
    {
        StartCoroutine(LoadAsyncByTime(_name));
    }

    IEnumerator LoadAsyncByTime(string _name)
    {
        LoadScreen.SetActive(true);
        // The real-time wait still elapses when Time.timeScale is zero, as during a pause.
        yield return new WaitForSecondsRealtime(1.1f);

        AsyncOperation operation = SceneManager.LoadSceneAsync(_name);

        while (operation.isDone == false)
        {
            yield return null;
        }
    }

    /*
        Класс для смены
        уровней 
	*/
}
