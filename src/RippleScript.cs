/*
 * Draws the camera image through a material centred on this object's position. Action or Drunk
 * sets the strength, and each frame sends it on and then shrinks it.
 */
using UnityEngine;

public class RippleScript : MonoBehaviour {
	
	public Material RippleMaterial;
	
	private float Amount;
	
	public float MaxAmount = 50; 
	[Range(0, 1)]
	public float Friction = 0.9f; 

	
	
	public void Action(int _x)
	{
		Amount = MaxAmount;
		Vector3 _transformPosition = transform.position;
		RippleMaterial.SetFloat ("_CenterX", _transformPosition.x);
		RippleMaterial.SetFloat ("_CenterY", _transformPosition.y);
	}
	
	public void Drunk(float _amount)
	{
		Amount = _amount;
		Vector3 _transformPosition = transform.position;
		RippleMaterial.SetFloat ("_CenterX", _transformPosition.x);
		RippleMaterial.SetFloat ("_CenterY", _transformPosition.y);
		
	}
	
	
	void Update()
	{
		RippleMaterial.SetFloat("_Amount", Amount);
		// With Friction 0.9, a MaxAmount of 50 falls to about 17 after ten frames, so the decay
		// depends on frame rate.
		Amount *= Friction;
	}
	
	void OnRenderImage(RenderTexture src, RenderTexture dst)
	{
		Graphics.Blit(src, dst, RippleMaterial);
	}
}
