/*
 * Spins this object around its local X axis at speed degrees per second.
 */
using UnityEngine;

public class ClockTime : MonoBehaviour {
    public float speed = 0.0f;
    void Update () {
        transform.Rotate(Vector3.right * speed * Time.deltaTime);
    }
}
