/*
 * When a collider tagged "HPG" enters the trigger, eight particle objects turn on one after
 * another, each with the sound, and then all are hidden.
 */
using UnityEngine;
using System.Collections;
 
public class HepegaWinner : MonoBehaviour
{
	public GameObject[] particles;
	public AudioSource aSource;
	public AudioClip winnerSnd;
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "HPG")
		{
			StartCoroutine(WINNER());
		}
	}

	/// <summary>
	/// The steps are 0.15 seconds apart, so all eight are on after 1.05 seconds and all are hidden
	/// 0.5 seconds later. particles needs at least eight entries, and the final loop clears the
	/// whole array.
	/// </summary>
	IEnumerator WINNER()
	{
		particles[0].SetActive(true);
		aSource.PlayOneShot(winnerSnd, 0.4f);
		yield return new WaitForSeconds(0.15f);
		particles[1].SetActive(true);
		aSource.PlayOneShot(winnerSnd, 0.4f);
		yield return new WaitForSeconds(0.15f);
		particles[2].SetActive(true);
		aSource.PlayOneShot(winnerSnd, 0.4f);
		yield return new WaitForSeconds(0.15f);
		particles[3].SetActive(true);
		aSource.PlayOneShot(winnerSnd, 0.4f);
		yield return new WaitForSeconds(0.15f);
		particles[4].SetActive(true);
		aSource.PlayOneShot(winnerSnd, 0.4f);
		yield return new WaitForSeconds(0.15f);
		particles[5].SetActive(true);
		aSource.PlayOneShot(winnerSnd, 0.4f);
		yield return new WaitForSeconds(0.15f);
		particles[6].SetActive(true);
		aSource.PlayOneShot(winnerSnd, 0.4f);
		yield return new WaitForSeconds(0.15f);
		particles[7].SetActive(true);
		aSource.PlayOneShot(winnerSnd, 0.4f);
		yield return new WaitForSeconds(0.5f);
		for (int i = 0; i < particles.Length; i++)
		{
			particles[i].SetActive(false);
		}
	}
}
