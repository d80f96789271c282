using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The PC's speaker: the mini-games play their sounds through the AudioSource on this object.
/// </summary>
public class PCAudioSource : MonoBehaviour
{
	public static AudioSource Instance;

	public Slider _slider;

	void Awake()
	{
		Instance = GetComponent<AudioSource>();
	}

	/// <summary>
	/// Adds a step to the volume rather than setting it, clamped to 0..1, and mirrors the result on
	/// the slider.
	/// </summary>
	public void SetVolume(float _v)
	{
		AudioSource aSource = GetComponent<AudioSource>();
		aSource.volume = Mathf.Clamp(aSource.volume + _v, 0f, 1f);
		_slider.value = aSource.volume;
	}
}
