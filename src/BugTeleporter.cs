/*
 * Moves any collider that enters this trigger to the target's position.
 */
using UnityEngine;

public class BugTeleporter : MonoBehaviour {
    public Transform target;
    void OnTriggerEnter(Collider other)
    {
        other.transform.position = target.transform.position;
    }
}
