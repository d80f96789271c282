/*
 * Pulls this object toward the head transform each frame, after movement has run.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour
{
    public Transform HeadPosition;

    public float HeadSpeed = 65.0f;

    void OnEnable()
    {
        
    }

    void LateUpdate ()
    {
        // Lerp clamps t to 1, so at speed 65 and 60 fps (t ≈ 1.08) it snaps straight there.
        transform.position = Vector3.Lerp(transform.position, HeadPosition.position, HeadSpeed * Time.deltaTime);
    }

}
