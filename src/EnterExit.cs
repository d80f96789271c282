using UnityEngine;

/// <summary>
/// Sitting down at the PC and getting up. Cancel starts getting up: cameraPC glides back to the
/// player's camera and then calls Disable.
/// </summary>
public class EnterExit : MonoBehaviour
{
	public static EnterExit Instance;

	public bool IsENTER;

	public Controller controller;
	public GameObject playerCamera;
	public cameraPC pcCamera;

	void Awake()
	{
		Instance = this;
	}

	public void Action()
	{
		IsENTER = true;
		controller.enabled = false;
		playerCamera.SetActive(false);
		pcCamera.gameObject.SetActive(true);
	}

	void Update()
	{
		if (IsENTER && Input.GetButtonDown("Cancel"))
		{
			pcCamera.PlayerHead = playerCamera.transform;
		}
	}

	public void Disable()
	{
		IsENTER = false;
		controller.enabled = true;
	}
}
