/*
 * Drives a toilet with two actions. Action flushes: it plays the sound and particles and blocks
 * repeats until StopParticle runs 3 s later. If the bowl is dirty, Flushing steps the mesh colour
 * over 1 s. StartPissing disables pissCollider and plays the stream. It runs Pissing on a clean
 * bowl, which steps through the same colours in reverse, or DirtyPissing, which leaves the colour
 * alone. Both mark the bowl dirty and lock the controller for 9.8 s. CoolDown re-enables the
 * collider after a random delay.
 */
using UnityEngine;
using System.Collections;

public class FlushToilet : MonoBehaviour {

    private AudioSource aSource;
    public AudioClip sound;
    public AudioClip pissSound;
    public float volume;
    public ParticleSystem particle;
    public ParticleSystem pissParticle;
    public MeshRenderer mesh;
    public Collider pissCollider;
    bool dirty;

    bool rate;
    public Controller controller;
    public Animator animator;
    public GameObject Censored;

    void Start() {
        aSource = GetComponent<AudioSource>();
    }

    public void Action() {
        // rate stays true for the 3 s until StopParticle clears it, so a second flush during that
        // time is ignored.
        if (!rate) {
            rate = true;
            PlaySound();
        }

    }

    void PlaySound() {
        particle.Play();
        // PlayPissSound raises the pitch on the same AudioSource to 1.35, and that setting
        // persists, so it is reset here before the flush clip.
        aSource.pitch = 1f;
        aSource.PlayOneShot(sound, volume);
        Invoke("StopParticle", 3f);
        if (dirty) {
            StartCoroutine(Flushing());
        }
    }

    IEnumerator Flushing() {
        // dirty is cleared at the start, before any wait, so a piss that begins during the fade
        // already takes the dirty path.
        dirty = false;
        yield return new WaitForSeconds(0.5f);
        mesh.material.color = new Color32(255, 230, 000, 110);
        yield return new WaitForSeconds(0.25f);
        mesh.material.color = new Color32(200, 210, 060, 105);
        yield return new WaitForSeconds(0.25f);
        mesh.material.color = new Color32(150, 190, 125, 100);
        yield return new WaitForSeconds(0.25f);
        mesh.material.color = new Color32(075, 175, 185, 095);
        yield return new WaitForSeconds(0.25f);
        mesh.material.color = new Color32(000, 175, 255, 090);
    }

    void StopParticle() {
        particle.Stop();
        rate = false;
    }


    public void StartPissing(int _x) {
        pissCollider.enabled = false;
        pissParticle.Play();
        // dirty is read here before either coroutine sets it to true, so only the first use after
        // a flush changes the bowl colour.
        if (!dirty) {
            StartCoroutine(Pissing());
        }else {
            StartCoroutine(DirtyPissing());
        }
        controller.Moveble = false;
        // Uses the int overload of Random.Range, whose upper bound is exclusive, so the delay is
        // 300 to 899 seconds.
        Invoke("CoolDown", Random.Range(300,900)); // 5 - 15 min
    }

    IEnumerator DirtyPissing()
    {
        StartCoroutine(PlayPissSound());
        animator.SetTrigger("Piss");
        Censored.SetActive(true);
        dirty = true;
        yield return new WaitForSeconds(1.5f);
        yield return new WaitForSeconds(0.5f);
        
        yield return new WaitForSeconds(0.5f);
        
        yield return new WaitForSeconds(0.5f);
        
        yield return new WaitForSeconds(0.5f);
        
        yield return new WaitForSeconds(0.5f);
        // Waits total 1.5 + 2.5 + 5.4 = 9.4 s before the stream stops, the same as in Pissing.
        yield return new WaitForSeconds(5.4f);
        pissParticle.Stop();
        yield return new WaitForSeconds(0.4f);
        controller.Moveble = true;
        Censored.SetActive(false);
    }
    IEnumerator Pissing() {
        StartCoroutine(PlayPissSound());
        animator.SetTrigger("Piss");
        Censored.SetActive(true);
        dirty = true;
        yield return new WaitForSeconds(1.5f);
        mesh.material.color = new Color32(000, 175, 255, 090);
        yield return new WaitForSeconds(0.5f);
        mesh.material.color = new Color32(075, 175, 185, 095);
        yield return new WaitForSeconds(0.5f);
        mesh.material.color = new Color32(150, 190, 125, 100);
        yield return new WaitForSeconds(0.5f);
        mesh.material.color = new Color32(200, 210, 060, 105);
        yield return new WaitForSeconds(0.5f);
        mesh.material.color = new Color32(255, 230, 000, 110);
        yield return new WaitForSeconds(0.5f);
        // The stream stops 9.4 s after the start, and control returns 0.4 s later.
        yield return new WaitForSeconds(5.4f);
        pissParticle.Stop();
        yield return new WaitForSeconds(0.4f);
        controller.Moveble = true;
        Censored.SetActive(false);
    }

    IEnumerator PlayPissSound() {
        yield return new WaitForSeconds(0.4f);
        aSource.pitch = 1.35f;
        aSource.PlayOneShot(pissSound, 0.4f);
    }

    void CoolDown() {
        pissCollider.enabled = true;
    }
}
