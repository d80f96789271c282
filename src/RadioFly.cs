/*
 * After Action, flies through the positions waypoints in order, turning toward each, moving
 * forward and spinning Wing. Each waypoint counts as reached within 0.1 units. After the last one
 * it stops, turns the collider back on, resets to the first waypoint and sets the pitch to 0.
 */
using UnityEngine;

public class RadioFly : MonoBehaviour
{
	public Transform[] positions;
	public float speed;
	public float rotate;
	private int state;
	public Transform Wing;

	private bool isPlaying;
	public Collider _collider;
	public AudioSource aSource;
 
	void LateUpdate()
	{
		if(Vector3.Distance(transform.position, positions[state].position) < 0.1f)
		{
			state ++;
			if(state >= positions.Length)
			{
				isPlaying = false;
				_collider.enabled = true;
				state = 0;
				aSource.pitch = 0;
			}
		}
		if(isPlaying)
		{
			Wing.Rotate(Vector3.forward * 1999 * Time.deltaTime);
			Quaternion _rotation = Quaternion.LookRotation(positions[state].position - transform.position);
			transform.rotation = Quaternion.RotateTowards(transform.rotation, _rotation, rotate * Time.deltaTime);
			transform.Translate(Vector3.forward * speed * Time.deltaTime);
		}
	}
 
	void Action()
	{
		isPlaying = true;
		_collider.enabled = false;
		aSource.pitch = 1.25f;
	}
}
