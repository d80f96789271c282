/*
 * Moves a hinged gate with a HingeJoint motor. Action plays a sound and fires the "Open" animator
 * trigger. Door flips isOpen and reverses the motor. isDone blocks new triggers until 0.3 seconds
 * after Door, when the pose, freeze flag and isOpen are saved under SAVENAME. A self-repeating
 * Tick locks the rotation again once the gate is back at its start. Load restores all of this on
 * Start.
 */
using System.Collections;
using UnityEngine;

public class GateScript : MonoBehaviour
{
	HingeJoint _joint;
	private bool isOpen;
	public float OpenSpeed;
	public float CloseSpeed;
	private Rigidbody rb;
	private Animator animator;
	private AudioSource aSource;
	public AudioClip sound;
	public AudioClip locking;
	public AudioClip broke;
	private Quaternion _rotation;
	/// <summary>
	/// isDone starts true so the first Action can run. After that it only becomes true again in
	/// MotorStop, which Door starts.
	/// </summary>
	private bool isDone = true;
	

	public string SAVENAME = string.Empty;

	void Start()
	{
		rb = GetComponent<Rigidbody>();
		_joint = GetComponent<HingeJoint>();
		animator = GetComponent<Animator>();
		aSource = GetComponent<AudioSource>();
		_rotation = Quaternion.identity;
		StartCoroutine(Tick());
		Load();
    }
 
	public void Action()
	{
        HandleTrigger();
	}
 
    private void HandleTrigger()
    {
        if (isDone)
        {
            isDone = false;
            aSource.pitch = 1.4f;
            aSource.PlayOneShot(sound, 1);
            animator.SetTrigger("Open");
        }
    }
    public void Door()
    {
        // Rotation is unfrozen first so the new motor speed can actually swing the rigidbody.
        rb.freezeRotation = false;
        isOpen = !isOpen;
        if (isOpen)
        {
            MotorSpeed(OpenSpeed);
        }
        else
        {
            MotorSpeed(-CloseSpeed);
        }
        StartCoroutine(MotorStop());
    }
	private IEnumerator MotorStop()
	{
		yield return new WaitForSeconds(0.3f);
		isDone = true;
		Save();
	}
 
	void MotorSpeed(float _speed)
	{
		JointMotor _motor = _joint.motor;
		_motor.targetVelocity = _speed;
		_joint.motor = _motor;
	}
 
	IEnumerator Tick()
	{
        // Every 0.15 seconds this freezes rotation, but only when the gate is idle, unfrozen and
        // exactly at _rotation. _rotation is Quaternion.identity, so the gate must be at zero
        // local rotation.
        if (_joint && isDone && !rb.freezeRotation && transform.localRotation == _rotation)
        {
            Freezing(true);
            // Resetting isOpen makes the next Door call use OpenSpeed.
            isOpen = false;
        }
        yield return new WaitForSeconds(0.15f);
		StartCoroutine(Tick());
    }

	void OnJointBreak(float breakForce)
	{
		rb.freezeRotation = false;
		// ПОЗДРАВЛЯЮ! ТЕПЕРЬ ВЫ НЕ УЗНИК!
		aSource.PlayOneShot(broke, 1.5f);
		enabled = false;
		tag = "Untagged";
	}

	void Freezing(bool _freeze)
	{
		aSource.pitch = 1.6f;
		aSource.PlayOneShot(locking, 0.35f);
		rb.freezeRotation = _freeze;
	}

	void Save()
	{
		PlayerPrefs.SetFloat(SAVENAME + "PosX", transform.position.x);
		PlayerPrefs.SetFloat(SAVENAME + "PosY", transform.position.y);
		PlayerPrefs.SetFloat(SAVENAME + "PosZ", transform.position.z);
		PlayerPrefs.SetFloat(SAVENAME + "rotX", transform.rotation.eulerAngles.x);
		PlayerPrefs.SetFloat(SAVENAME + "rotY", transform.rotation.eulerAngles.y);
		PlayerPrefs.SetFloat(SAVENAME + "rotZ", transform.rotation.eulerAngles.z);
		// Booleans are stored as "true" or "false". Load reacts only to those exact strings and
		// leaves the field unchanged otherwise.
		if (rb.freezeRotation)
		{
			PlayerPrefs.SetString(SAVENAME + "freeze", "true");
		}
		else
			PlayerPrefs.SetString(SAVENAME + "freeze", "false");

        if (isOpen)
            PlayerPrefs.SetString(SAVENAME + "isOpen", "true");
        else
            PlayerPrefs.SetString(SAVENAME + "isOpen", "false");
    }

	void Load()
	{
		// Each group is checked only by its first key, because Save writes all of its keys
		// together. Rotation is stored as world Euler angles and rebuilt with Quaternion.Euler.
		if (PlayerPrefs.HasKey(SAVENAME + "PosX"))
		{
			float _posX = PlayerPrefs.GetFloat(SAVENAME + "PosX");
			float _posY = PlayerPrefs.GetFloat(SAVENAME + "PosY");
			float _posZ = PlayerPrefs.GetFloat(SAVENAME + "PosZ");
			transform.position = new Vector3(_posX, _posY, _posZ);
		}
		if (PlayerPrefs.HasKey(SAVENAME + "rotX"))
		{
			float _rotX = PlayerPrefs.GetFloat(SAVENAME + "rotX");
			float _rotY = PlayerPrefs.GetFloat(SAVENAME + "rotY");
			float _rotZ = PlayerPrefs.GetFloat(SAVENAME + "rotZ");
			transform.rotation = Quaternion.Euler(_rotX, _rotY, _rotZ);
		}
		if (PlayerPrefs.HasKey(SAVENAME + "freeze"))
		{
			string _free = PlayerPrefs.GetString(SAVENAME + "freeze");
			if (_free == "true")
				rb.freezeRotation = true;
			else if (_free == "false")
				rb.freezeRotation = false;
		}
		if (PlayerPrefs.HasKey(SAVENAME + "isOpen"))
		{
			string _isOpen = PlayerPrefs.GetString(SAVENAME + "isOpen");
			if (_isOpen == "true")
				isOpen = true;
			else if (_isOpen == "false")
				isOpen = false;
		}
		// With no saved isOpen, it stays false and the motor runs at -CloseSpeed.
		if (isOpen)
		{
			MotorSpeed(OpenSpeed);
		}
		else
		{
			MotorSpeed(-CloseSpeed);
		}
	}
}
