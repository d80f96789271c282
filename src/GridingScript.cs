/*
 * Runs the camera image through a full-screen material, copying the inspector's size and strength
 * values into its shader properties every frame.
 */
using UnityEngine;

public class GridingScript : MonoBehaviour
{

  public Material GridingMaterial;
  [Range(0, 100)]
  public float Size;
  [Range(0, 1)]
  public float Intensivity;
  private void Update()
  {
    GridingMaterial.SetFloat("_Size", Size);
    GridingMaterial.SetFloat("_Intensivity", Intensivity);
  }

  private void OnRenderImage(RenderTexture src, RenderTexture dst)
  {
    Graphics.Blit(src, dst, GridingMaterial);
  }

}
