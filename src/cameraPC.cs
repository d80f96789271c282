/*
 * Cycles the camera through preset transforms with the X button, easing toward each one, and zooms
 * with the scroll wheel within minFov and maxFov. While PlayerHead is set, it instead eases onto
 * the head at double speed with the field of view moving toward 75. Once it is within 0.005 of
 * camScript's position, it activates camScript, clears PlayerHead, calls
 * EnterExit.Instance.Disable and disables itself.
 */
using UnityEngine;

public class cameraPC : MonoBehaviour {
	public float speed;
	public float maxFov;
	public float minFov;
	public float scrollSens;
	public Camera _camera;
	public Transform PlayerHead;
	public Transform[] camPos;
	private int state;
	public GameObject camScript;
	/// <summary>
	/// Returns the camera to the first preset.
	/// </summary>
	public void SetState()
	{
		state = 0;
	}

	void LateUpdate () {
		if(PlayerHead)
		{
			transform.position = Vector3.Lerp(transform.position, PlayerHead.position, speed * 2 * Time.deltaTime);
			transform.rotation = Quaternion.Lerp(transform.rotation, PlayerHead.rotation, speed * 2 * Time.deltaTime);
			_camera.fieldOfView = Mathf.Lerp(_camera.fieldOfView, 75, speed * 2 * Time.deltaTime);
			if(Vector3.Distance(transform.position, camScript.transform.position) < 0.005f)
			{
				camScript.SetActive(true);
				PlayerHead = null;
				EnterExit.Instance.Disable();
				gameObject.SetActive(false);
			}
			// Skips preset following and zoom while moving onto the head.
			return;
		}

		if(Input.GetButtonDown("X"))
		{
			state++;
			if(state >= camPos.Length)
			{
				state = 0;
			}
		}
		transform.position = Vector3.Lerp(transform.position, camPos[state].position, speed * Time.deltaTime);
		transform.rotation = Quaternion.Lerp(transform.rotation, camPos[state].rotation, speed * Time.deltaTime);

		float fov = _camera.fieldOfView;
		// Scrolling up lowers the field of view, which zooms in.
		fov -= Input.GetAxis ("Mouse ScrollWheel") * scrollSens;
		fov = Mathf.Clamp(fov, minFov, maxFov);
		_camera.fieldOfView = fov;
	}
}
