/*
 * Sets the reverb filter to OutSidePreset while a collider tagged "Player" is inside this trigger,
 * and to InsidePreset when it leaves.
 */
using UnityEngine;
using UnityEngine.Audio;

public class ReverbAudio : MonoBehaviour
{

	public AudioReverbPreset OutSidePreset;
	public AudioReverbPreset InsidePreset;
	public AudioReverbFilter AudioReverb;
	
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			AudioReverb.reverbPreset = OutSidePreset;
		}
	}
	void OnTriggerExit(Collider other)
	{
		if (other.tag == "Player")
		{
			AudioReverb.reverbPreset = InsidePreset;
		}
	}
}
