/*
 * Keeps this object locked to the main camera while that camera is active. Otherwise it glides
 * toward the PC camera's position and snaps to its rotation.
 */
using UnityEngine;

public class AudioController : MonoBehaviour {
    public Transform mainCamera;
    public Transform pcCamera;
    void Update()
    {
        if (mainCamera.gameObject.activeSelf== true)
        {
            transform.position = mainCamera.transform.position;
            transform.rotation = mainCamera.transform.rotation;
        }
        else
        {
            transform.position = Vector3.Lerp(transform.position, pcCamera.position, 6.0f * Time.deltaTime);
            transform.rotation = pcCamera.transform.rotation;
        }
    }
}
