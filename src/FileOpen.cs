/*
 * Shows or hides one assigned object when a click sends OpenFile or CloseFile.
 */
using UnityEngine;

public class FileOpen : MonoBehaviour {

    public GameObject file;
  
    public void OpenFile()
    {
        file.SetActive(true);
    }

    public void CloseFile()
    {
        file.SetActive(false);
    }
}
