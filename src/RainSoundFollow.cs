/*
 * Copies the target's height each physics step, keeping its own X and Z.
 */
using UnityEngine;

public class RainSoundFollow : MonoBehaviour
{
	public Transform target;
	
	void FixedUpdate()
	{
		transform.position = new Vector3(transform.position.x, target.position.y, transform.position.z);	
	}
}
