/*
 * Each use plays a sound and an animation, with a 0.35-second cooldown held by rate. The hundredth
 * counted play swaps Bed for Divan and records this, so Start repeats the swap.
 */
using UnityEngine;

public class Pig : MonoBehaviour
{
	public AudioSource aSource;
	public AudioClip _clip;
	public Animator animator;

	private bool rate;

	public GameObject Bed;
	public GameObject Divan;
	/// <summary>
	/// This count is not saved, so all 100 plays must happen in one session.
	/// </summary>
	private int CLICK_COUNT;

	void Start()
    {
		if (PlayerPrefs.HasKey("Divan"))
        {
			Bed.SetActive(false);
			Divan.SetActive(true);
		}
    }

	public void Action()
	{
		if (!rate)
		{
			rate = true;
			PlaySound(1.1f);
			Invoke("Delay", 0.35f);
		}
	}

	public void PlaySound(float _pitch)
	{
		aSource.pitch = _pitch;
		aSource.PlayOneShot(_clip, 1);
		animator.SetTrigger("PIG");
		CLICK_COUNT++;
		if (CLICK_COUNT >= 100)
		{
			Bed.SetActive(false);
			Divan.SetActive(true);
			PlayerPrefs.SetString("Divan", "NoBed");
		}
	}

	void Delay()
    {
		rate = false;
    }
}
