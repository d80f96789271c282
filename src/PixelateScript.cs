/*
 * Passes the screen's aspect ratio and a pixel density to a material, then draws the camera image
 * through it.
 */
using UnityEngine;

public class PixelateScript : MonoBehaviour {
	
	public Material material;
	public int pixelDensity = 64;
	
	void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		Vector2 aspectRatio;
		// The shorter side becomes a fraction of 1, so a 1920x1080 screen gives (1, 0.5625).
		if (Screen.height > Screen.width) {
			aspectRatio = new Vector2 ((float)Screen.width / Screen.height, 1.0f);
		} else {
			aspectRatio = new Vector2 (1.0f, (float)Screen.height / Screen.width);
		}
		material.SetVector("_AspectRatioMultiplier", aspectRatio);
		material.SetInt ("_PixelDensity", pixelDensity);
		
		Graphics.Blit (source, destination, material);
	}
}
