/*
 * Reads input into movement and look values, turns the body and pitches the camera, and moves the
 * rigidbody in FixedUpdate using the velocity set in Update. Holding straight forward builds a
 * sprint bonus, xRun, and pausing zeroes movement. A short ray from the camera finds objects
 * tagged mAction, swaps the crosshair sprite and sends them Action on Fire1 or E.
 * AnimationController reads _horizontal and moveY from here. The position is restored from
 * PlayerPrefs at start and written by Save.
 */
using UnityEngine;
using UnityEngine.UI;
public class Controller : MonoBehaviour 
{
	public float _horizontal;
    public float _vertical;
	public float _sprint;
	public float _turner;
	public float xRun;
    public float moveY;
	public float _looker;
	public bool Moveble = true;
	public bool Turneble = true;
	public float mouseSensitivity = 0.0f;
	const float walkSpeed = 2f;
    const float runSpeed = 5f;
    public Transform _cam;
	Vector3 moveInput;
    Vector3 moveVelocity;
    Rigidbody rb;

	public bool isGrounded;
    public Transform GroundPosition;
    public LayerMask GroundMask;
    public float GroundCheckRadius;

    public GameObject Crosshair;
    public Sprite Crosshair_1;
    public Sprite Crosshair_2;

    private Image CrosshairIMG;

    public LayerMask actionLayer;

	public bool isPaused;

	//Save
	private const string ControllerSaveName = "Controller";

	void Start()
	{
		rb = GetComponent<Rigidbody>();
        CrosshairIMG = Crosshair.GetComponent<Image>();
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
		Load();
    }

	void Update () 
	{//--------------------------------------------------------------------
		//MoveConf
		if(_vertical == 1 && _horizontal == 0)
		{
			if (xRun < 4)
            {
                xRun += Time.deltaTime * 6;

            }
            else
            {
                xRun = 4;
            }
		}
		else if(xRun > 0)
		{
			// xRun can dip just below 0 for one frame before the next branch resets it to 0.
			xRun -= Time.deltaTime * 6;
		}
		else
		{
			xRun = 0;
		}
        _horizontal = Input.GetAxis("Horizontal") * walkSpeed;
        _vertical = Input.GetAxis("Vertical");
        _sprint = Input.GetAxis("Sprint") * xRun;
        // Example: full forward with the sprint axis at 1 and xRun at 4 gives moveY = 1 * 2 + 4 =
        // 6.
        moveY = _vertical * walkSpeed + _sprint;

        if (isPaused == false)
        {
			//------------------------------------------------------------------
			//SET VALUE
			_turner = Input.GetAxis("Mouse X") * mouseSensitivity;
			// _looker accumulates, so it holds the total camera pitch, while _turner is only this
			// frame's yaw.
			_looker += Input.GetAxis("Mouse Y") * mouseSensitivity;
			
			//Turn the player body
			
			if (Turneble == true)
			{
				if(_turner != 0)
				{
					transform.Rotate(0,_turner,0);
					
				}
				//Clamp the camera angle so you cant rotate the camera the full 360 degrees
				_looker = Mathf.Clamp(_looker, -70f, 65f);
				
				//Turn the camera up and down
				if(_looker != 0)
				{
					// Pitch is negated because a positive local X rotation tilts the camera
					// downward.
					_cam.transform.localEulerAngles = new Vector3(-_looker,_cam.localEulerAngles.y, _cam.localEulerAngles.z);
					
				}

				
			}
			//------------------------------------------------------------------
			//MOVE CHAR
			if(Moveble == true)
			{
				// The local input is rotated by the body's facing into world space, and
				// FixedUpdate applies it as units per second.
				moveInput = new Vector3(_horizontal, 0, moveY);
                moveVelocity = moveInput.normalized * walkSpeed;
				moveVelocity = transform.TransformDirection(moveInput);
			}
			else
			{
				moveInput = Vector3.zero;
                moveVelocity = moveInput.normalized * 0f;
				moveVelocity = transform.TransformDirection(moveInput);
			}
			RaycastHit hit;
			// The ray reaches only 1.75 units from the camera and tests only objects on
			// actionLayer.
			if(Physics.Raycast(_cam.transform.position,_cam.transform.forward, out hit, 1.75f, actionLayer))
			{
				if (hit.transform.tag == "mAction")
				{
					CrosshairIMG.sprite = Crosshair_2;
                    // Spins the crosshair 500 degrees per second while it rests on an action
                    // target.
                    CrosshairIMG.transform.Rotate(-500 * Vector3.forward * Time.deltaTime);
                    if (Input.GetButtonDown("Fire1") || Input.GetButtonDown("E"))
					{
                        // SendMessage calls any method named Action on the hit object's
                        // components, such as Cloth or GetMoney.
                        hit.transform.SendMessage("Action");
					}
				}
				else
				{
					CrosshairIMG.sprite = Crosshair_1;
				}
			}
			else
			{
				CrosshairIMG.sprite = Crosshair_1;
			}
			
		}
        else
        {
            CrosshairIMG.sprite = Crosshair_1;
            moveInput = Vector3.zero;
            moveVelocity = moveInput.normalized * 0f;
			moveVelocity = transform.TransformDirection(moveInput);
		}

		// Holding Z and pressing L wipes all saved PlayerPrefs, including the position and the
		// cloth colour.
		if(Input.GetKey(KeyCode.Z) && Input.GetKeyDown(KeyCode.L))
		{
			PlayerPrefs.DeleteAll();
		}
	}

	private void FixedUpdate()
	{
        isGrounded = Physics.CheckSphere(GroundPosition.position, GroundCheckRadius, GroundMask);
        // Uses the fixed step, so speed does not depend on the render frame rate.
        rb.MovePosition(transform.position + moveVelocity * Time.fixedDeltaTime);

		// Sensitivity is read from Settings every physics step, so Update always uses the latest
		// value.
		mouseSensitivity = Settings.Instance.Sesitivity;
	}

	void OnApplicationQuit()
	{
	}

	public void Save()
    {
        PlayerPrefs.SetFloat("ControllerPosX", transform.position.x);
        PlayerPrefs.SetFloat("ControllerPosY", transform.position.y);
        PlayerPrefs.SetFloat("ControllerPosZ", transform.position.z);
    }

    void Load()
    {
        // Only the X key is checked, because Save always writes all three coordinates together.
        if (PlayerPrefs.HasKey("ControllerPosX"))
        {
            var x = PlayerPrefs.GetFloat("ControllerPosX");
            var y = PlayerPrefs.GetFloat("ControllerPosY");
            var z = PlayerPrefs.GetFloat("ControllerPosZ");
            transform.position = new Vector3(x, y, z);
        }
    }
}
