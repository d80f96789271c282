using UnityEngine;

/// <summary>
/// The player's settings. Controller reads the look sensitivity from here every physics step, and
/// the settings screen's slider sets it.
/// </summary>
public class Settings : MonoBehaviour
{
	public static Settings Instance;

	public float Sesitivity { get; set; } = 2f;

	void Awake()
	{
		Instance = this;
	}
}
