/*
 * Runs the camera image through a full-screen material, copying four inspector-tuned values into
 * its shader properties every frame, so edits made while playing show up on the next rendered
 * frame.
 */
using UnityEngine;

public class OldScreenShaderScript : MonoBehaviour
{


  public Material OldScreenMaterial;
  [Range(0, 1)]
  public float Intensivity;
  [Range(-2, 2)]
  public float FishEye = -.5f;
  [Range(10, 50)]
  public float ScratchesSize = 20f;
  [Range(1, 5)]
  public float ScratchesMult = 20f;

  private void Update()
  {
    OldScreenMaterial.SetFloat("_Intensivity", Intensivity);
    OldScreenMaterial.SetFloat("_FishEye", FishEye);
    OldScreenMaterial.SetFloat("_ScratchesSize", ScratchesSize);
    OldScreenMaterial.SetFloat("_ScratchesMult", ScratchesMult);
  }

  private void OnRenderImage(RenderTexture src, RenderTexture dst)
  {
    Graphics.Blit(src, dst, OldScreenMaterial);
  }
}
