/*
 * Copies three inspector values into a material each frame and draws the camera image through that
 * material.
 */
using UnityEngine;

public class VideoTapeScript : MonoBehaviour {
	
	public Material VideoTapeMaterial;
	
	[Range(0, 0.1f)]
	public float Intensivity;
	[Range(1, 2)]
	public float Multiplier = 1;
	[Range(0, 1)]
	public float Speed = 0.5f;
	
	
	/// <summary>
	/// Values are sent again each frame, so edits made while running take effect at once.
	/// </summary>
	void Update()
	{
		VideoTapeMaterial.SetFloat("_Intensivity", Intensivity);
		VideoTapeMaterial.SetFloat("_Multiplier", Multiplier);
		VideoTapeMaterial.SetFloat("_Speed", Speed);
		
	}
	
	void OnRenderImage(RenderTexture src, RenderTexture dst)
	{
		Graphics.Blit(src, dst, VideoTapeMaterial);
	}
}
