/*
 * Handles drinking from a row of beers, one per interaction. Action disables boxCollider, and
 * Drink hides the next entry in beers, freezes the controller and shows the beer in hand. Drink
 * also starts Delay, which restores movement after 4.4 s and places a pooled beer at PLAYER_HAND.
 * Drunk counts recent drinks and sets the ripple strength. Each Updater loop started by Drink
 * lowers that count every 12 s.
 */
using UnityEngine;
using System.Collections;

public class Drinking : MonoBehaviour {

    public GameObject[] beers;
    private int beerState;

    private AudioSource aSource;
    public AudioClip clip;
    public Collider boxCollider;
    private int Drunk;

    public RippleScript ripple;
    public Animator animator;
    public Controller controller;
    public GameObject localBeer;
    public GameObject[] BeerObjects;
    public Transform PLAYER_HAND;


    void Start() {
        aSource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// The enabled state of boxCollider acts as a busy flag, so repeated calls do nothing until
    /// Delay turns it back on.
    /// </summary>
    public void Action() {
        if (boxCollider.enabled) {
            boxCollider.enabled = false;
            Drink();
        }
    }

    void Drink() {
        if(beerState < beers.Length) {
            animator.SetTrigger("Drink");
            controller.Moveble = false;
            localBeer.SetActive(true);
            beers[beerState].SetActive(false);
            beerState++;
            StartCoroutine(Delay());
            Drunk++;
            // When Drunk is exactly 4, both branches run in order, so the call with 14 comes last.
            if(Drunk >= 2 && Drunk <= 4) {
                ripple.Drunk(6f); //6f
            }
            if (Drunk >= 4){
                ripple.Drunk(14f); //14f
            }
            StartCoroutine(Updater());
        }
    }

    IEnumerator Delay() {
        yield return new WaitForSeconds(1.2f);
        aSource.PlayOneShot(clip);
        yield return new WaitForSeconds(3.2f);
        controller.Moveble = true;
        localBeer.SetActive(false);
        // The collider comes back only while beers remain: with three beers, beerState reaches 3
        // after the last drink, 3 <= 2 fails, and it stays off.
        if (beerState <= beers.Length - 1) {
            boxCollider.enabled = true;
        }
        CreatePoolBeers(PLAYER_HAND.position, PLAYER_HAND.rotation);

    }

    IEnumerator Updater() {
        yield return new WaitForSeconds(12f);
        if (Drunk > 0) {
            Drunk--;
        }
        StartCoroutine(Updater());
    }


    /// <summary>
    /// Reuses the first inactive object in BeerObjects, moving it to the given pose before
    /// activating it; returns null when every one is active.
    /// </summary>
    public GameObject CreatePoolBeers(Vector3 pos, Quaternion rot) {
        for (int i = 0; i < BeerObjects.Length; i++) {
            if (!BeerObjects[i].activeInHierarchy) {
                BeerObjects[i].transform.rotation = rot;
                BeerObjects[i].transform.position = pos;
                BeerObjects[i].SetActive(true);
                return BeerObjects[i];
            }
        }
        return null;
    }
}
