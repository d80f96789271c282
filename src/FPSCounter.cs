/*
 * Draws a top-left GUI label with the frame rate from the last unscaled frame time.
 */
using UnityEngine;

public class FPSCounter : MonoBehaviour {
    int currentFPS = 0;
    void Update () {

        currentFPS = (int)(1f / Time.unscaledDeltaTime);
        }
       void OnGUI()
       {
         GUI.Label(new Rect(0,0,120,20), "Dev build - fps: "+currentFPS);		
        }
}
