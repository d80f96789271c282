/*
 * Shows the instantaneous frame rate in a UI text, for example 1 / 0.016 s gives 62.
 */
using UnityEngine;
using UnityEngine.UI;

public class DrawFPS : MonoBehaviour {
	int ResultFps = 0;
	public Text fps;
	void Update () 
	{
		ResultFps = (int)(1f / Time.unscaledDeltaTime);

		fps.text = "" + ResultFps;
	}
}
