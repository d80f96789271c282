using UnityEngine;

public class FPSCounter : MonoBehaviour {
    int avgFPS = 0;
    void Update () {

        float Fps = 0.0f;
        Fps = (int)(1f / Time.unscaledDeltaTime);

        avgFPS = (int)Fps;
        }
       void OnGUI()
       {
         // Draws at the top-left in a 120×20 box, using the truncated instantaneous rate.
         GUI.Label(new Rect(0,0,120,20), "Dev build - fps: "+avgFPS);		
        }
}
