/*
 * Runs a board game with a six-sided die. Action starts Randomizer, which spins the die through
 * Refresh for 1.5 seconds and then picks a roll. Refresh shows that face, adds the roll to
 * DesiredState, and starts Walk and UpdatePosition. Walk steps currentState one square per second
 * toward DesiredState, while UpdatePosition moves the player toward the square at currentState and
 * then applies special squares. _action and the disabled collider block new rolls until SetReady.
 */
using System.Collections;
using UnityEngine;

public class TableGame : MonoBehaviour
{
    private int _diceRandom;
    /// <summary>
    /// currentState is the square the piece is heading to, and DesiredState is the target square;
    /// both index positions.
    /// </summary>
    private int currentState = 0;
    private int DesiredState = 0;
    private int PassCount = 0;

    private bool _dice;
    private bool _action;
	
    public Transform player;
    public Transform[] positions;
    public Collider _collider;

    public AudioSource aSource;
    public AudioClip dice;

    public void Action()
    {
        if (_action == false) {
            StartCoroutine(Randomizer());
        }
    }

    IEnumerator Randomizer() {
        _action = true;
        StartCoroutine(Refresh());
        aSource.PlayOneShot(dice, 1f);

        // A previous game that reached 36 or more restarts from square 0 on this roll.
        if (DesiredState >= 36)
        {
            DesiredState = 0;
            currentState = 0;
        }

        yield return new WaitForSeconds(1.5f);

        _diceRandom = Random.Range(1,7);
        // Clearing _dice ends the spin loop in Refresh, which runs alongside and reads _diceRandom
        // only after this.
        _dice = false;
    }

    IEnumerator Refresh() {
        _dice = true;
        _collider.enabled = false;

        while (_dice)
        {
            transform.Rotate(transform.up * 3000f * Time.deltaTime);
            yield return null;
        }

        // While turns are being skipped, the die still spins, but the roll is ignored and the
        // piece stays put.
        if (PassCount <= 0)
        {
            switch (_diceRandom)
            {
                case 1:
                    transform.localRotation = Quaternion.Euler(0f, -90f, 0f);
                    DesiredState += 1;
                break;
                case 2:
                    transform.localRotation = Quaternion.Euler(0f, -180f, 0f);
                    DesiredState += 2;
                break;
                case 3:
                    transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
                    DesiredState += 3;
                break;
                case 4:
                    transform.localRotation = Quaternion.Euler(-90f, 0f, 0f);
                    DesiredState += 4;
                break;
                case 5:
                    transform.localRotation = Quaternion.Euler(90f, 0f, 0f);
                    DesiredState += 5;
                break;
                case 6:
                    transform.localRotation = Quaternion.Euler(90f, 90f, 0f);
                    DesiredState += 6;
                break;
                default: break;
            }
        }

        yield return new WaitForSeconds(0.1f);

        if (PassCount <= 0)
        {
            StartCoroutine(Walk());
            StartCoroutine(UpdatePosition());
        } else {
            SetReady();
            PassCount--;
        }
    }

    IEnumerator UpdatePosition() {
        while (player.position != positions[DesiredState].position)
        {
            player.position = Vector3.MoveTowards(player.position, positions[currentState].position, 0.4f * Time.deltaTime);
            yield return null;
        }

        // Example: a roll of 3 from square 0 lands on 3, which sets DesiredState to 1 and runs
        // this again. Square 29 sends the piece back to 0, and squares 15 and 32 end the turn with
        // 3 and 2 skipped rolls.
        if (DesiredState < 0)
        {
            DesiredState = 0;
            StartCoroutine(UpdatePosition());
        }
        else if (DesiredState == 3)
        {
            DesiredState -= 2;
            StartCoroutine(UpdatePosition());
        }
        else if (DesiredState == 5)
        {
            DesiredState += 2;
            StartCoroutine(UpdatePosition());
        }
        else if (DesiredState == 10)
        {
            DesiredState -= 6;
            StartCoroutine(UpdatePosition());
        }
        else if (DesiredState == 13)
        {
            DesiredState -= 9;
            StartCoroutine(UpdatePosition());
        }
        else if (DesiredState == 15)
        {
            PassCount = 3;
            SetReady();
        }
        else if (DesiredState == 18)
        {
            DesiredState += 2;
            StartCoroutine(UpdatePosition());
        }
        else if (DesiredState == 20)
        {
            DesiredState += 2;
            StartCoroutine(UpdatePosition());
        }
        else if (DesiredState == 22)
        {
            DesiredState -= 6;
            StartCoroutine(UpdatePosition());
        }
        else if (DesiredState == 25)
        {
            DesiredState -= 2;
            StartCoroutine(UpdatePosition());
        }
        else if (DesiredState == 27)
        {
            DesiredState += 3;
            StartCoroutine(UpdatePosition());
        }
        else if (DesiredState == 29)
        {
            DesiredState = 0;
            currentState = 0;
            StartCoroutine(UpdatePosition());
        }
        else if (DesiredState == 32)
        {
            PassCount = 2;
            SetReady();
        }
        else if (DesiredState == 34)
        {
            DesiredState -= 11;
            StartCoroutine(UpdatePosition());
        }
        else if (DesiredState >= 36)
        {
            // At 36 or beyond, both counters return to 0 so the next game starts at the first
            // square.
            DesiredState = 0;
            currentState = 0;
            SetReady();
        }
        else
        {
            SetReady();
        }
    }
    IEnumerator Walk() {
        yield return new WaitForSeconds(1f);

        // Starting a new coroutine per step gives one square per second, and the chain ends when
        // currentState equals DesiredState.
        if (currentState != DesiredState)
        {
            if (currentState > DesiredState)
            {
                currentState--;
                StartCoroutine(Walk());
            } 
            else if (currentState < DesiredState)
            {
                currentState++;
                StartCoroutine(Walk());
            }
        }
    }
    /// <summary>
    /// Clears _action and re-enables the die collider so Action accepts a new roll.
    /// </summary>
    void SetReady() {
        _collider.enabled = true;
        _action = false;
    }
}
