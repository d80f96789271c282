/*
 * Toggles a crane on each Action, setting the animator's enable bool and playing an open sound.
 * Enable and Disable start and stop the water particles and the AudioSource's own clip.
 */
using UnityEngine;

public class WaterCrane : MonoBehaviour
{
    private bool isActive = false;

    public ParticleSystem particle;
    
    private Animator animator;

    private AudioSource aSource;
    public AudioClip OpenSnd;

    /// <summary>
    /// Both components are fetched from this object, so Animator and AudioSource must sit on the
    /// same GameObject before Action is used.
    /// </summary>
    void Start() {
        animator = GetComponent<Animator>();
        aSource = GetComponent<AudioSource>();
    }

    public void Action() {
        Switcher();
    }

    private void Switcher() {
        isActive = !isActive;
        animator.SetBool("enable", isActive);
        aSource.PlayOneShot(OpenSnd, 1.5f);
    }

    public void Enable() {
        particle.Play();
        aSource.Play();
    }

    public void Disable() {
        particle.Stop();
        aSource.Stop();
    }
    /*
        Простой взаимодействующий
        предмет, который производит
        воздействие на другой предмет,
        путем анимирования.
	*/
}
