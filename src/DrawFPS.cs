using UnityEngine;
using UnityEngine.UI;

public class DrawFPS : MonoBehaviour {
	int ResultFps = 0;
	public Text fps;
	void Update () 
	{
		float Fps = 0.0f;
        // Instantaneous and truncated: a 0.016 s frame shows 62.
        Fps = (int)(1f / Time.unscaledDeltaTime);
		ResultFps = (int)Fps;

		fps.text = "" + ResultFps;
	}
}
